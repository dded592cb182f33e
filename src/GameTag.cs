/// <summary>
/// String constants for object tags (FinishTag matches Unity's built-in Finish tag), plus PoolKey's
/// pool key strings.
/// </summary>
public class GameTag
{
	public const string EnemyTag = "E";

	public const string BoxTag = "O";

	public const string BossTag = "B";

	public const string PlayerTag = "P";

	public const string TowerTag = "T";

	public const string FinishTag = "Finish";
}
public class PoolKey
{
	public const string ItemPoolKey = "IT";

	public const string EnemyPoolKey = "EN";

	public const string EffectPoolKey = "EF";
}
