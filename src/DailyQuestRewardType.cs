public enum DailyQuestRewardType
{
}
