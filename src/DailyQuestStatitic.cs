using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily quest progress: Progress, Completed and Received hold one entry per quest of QuestData.
/// </summary>
public class DailyQuestStatitic : MonoBehaviour
{
    public static DailyQuestStatitic Instance;

    public QuestData QuestData;

    public List<int> Progress = new List<int>();

    public List<bool> Completed = new List<bool>();

    public List<bool> Received = new List<bool>();

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Marks each quest whose progress reached its target, then refreshes the quest badge.
    /// </summary>
    public void CheckCompleteQuest()
    {
        for (int i = 0; i < QuestData.DailyQuest.Count; i++)
        {
            Completed[i] = Progress[i] >= QuestData.DailyQuest[i].Target;
        }
        if (ButtonNotify.Ins) ButtonNotify.Ins.CheckNotifi();
    }

    /// <summary>
    /// The number of completed quests whose reward is not claimed yet.
    /// </summary>
    public int CheckClamp()
    {
        int claimableCount = 0;
        for (int i = 0; i < Completed.Count; i++)
        {
            if (Completed[i] && !Received[i]) claimableCount++;
        }
        return claimableCount;
    }
}
