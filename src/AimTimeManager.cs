using UnityEngine;

/// <summary>
/// Counts how long the player has been aiming; GameControl shoots automatically at GameConfig.maxAimTime.
/// </summary>
public class AimTimeManager : MonoBehaviour
{
    public bool isTiming;
    public float duration;

    void Update()
    {
        if (isTiming)
        {
            duration += Time.deltaTime;
        }
    }

    public void reset()
    {
        isTiming = false;
        duration = 0;
    }
}
