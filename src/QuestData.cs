/*
 * Editor-created asset listing daily quests; each entry sets a zone, target count, reward type and
 * value, and an enemy type with a boss flag.
 */
using System;


using UnityEngine;

using System.Collections.Generic;

[CreateAssetMenu(fileName = "QuestData", menuName = "GameData/QuestData", order = 1)]
public class QuestData : ScriptableObject
{
	public List<DailyQuestData> DailyQuest = new List<DailyQuestData>();
}
[Serializable]
public class DailyQuestData
{
	public int QuestId;

	public int Zone;

	public string QuestName;

	public int Target;

	public int RewardValue;

	public DailyQuestRewardType Type;

	public EnemyType EnemyType;

	public bool IsBoss;
}
