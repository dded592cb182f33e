public enum BossType
{
    Boss1
}
