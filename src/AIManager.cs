using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The simulated players of a timed challenge: rankItemCount - 1 AI players of rising levels
/// (1..challegeLevValue.Length, repeating), who finish their arrows once the player is done, and the
/// player's rank among them.
/// </summary>
public class AIManager : MonoBehaviour
{
    public List<AIPlayer> aiPlayers = new List<AIPlayer>();
    public float shootInterval = 0.1f;

    void Start()
    {
        AIChallegeDataManager.isGameOver = false;
        for (int i = 0; i < GameConfig.rankItemCount - 1; i++)
        {
            AIPlayer player = new AIPlayer();
            player.level = 1 + i % GameConfig.challegeLevValue.Length;
            player.InitData(i);
            player.InitLevData();
            aiPlayers.Add(player);
        }
    }

    // 1 for the best; AI players with more rings rank above the player.
    public int CalRank(int totalScore)
    {
        int rank = 1;
        for (int i = 0; i < aiPlayers.Count; i++)
        {
            if (aiPlayers[i].aiChallengeData.totalRings > totalScore)
            {
                rank++;
            }
        }
        return rank;
    }

    public void ContinueAiPlay()
    {
        AIChallegeDataManager.isGameOver = false;
        StartCoroutine(PlayToEnd());
    }

    IEnumerator PlayToEnd()
    {
        bool isAllFinish = false;
        while (!isAllFinish)
        {
            isAllFinish = true;
            for (int i = 0; i < aiPlayers.Count; i++)
            {
                aiPlayers[i].SimulateOneShoot(1f);
                if (!aiPlayers[i].aiChallengeData.isFinish)
                {
                    isAllFinish = false;
                }
            }
            yield return new WaitForSeconds(shootInterval);
        }
        AIChallegeDataManager.isGameOver = true;
    }
}
