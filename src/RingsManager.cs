using UnityEngine;

/// <summary>
/// The rings of the last arrow and the total of the current game (static, reset when the HUD is created).
/// </summary>
public class RingsManager : MonoBehaviour
{
    public static int curRing;
    public static int totalScore;

    void Awake()
    {
        curRing = 0;
        totalScore = 0;
    }

    public void AddScore(int score)
    {
        totalScore += score;
    }
}
