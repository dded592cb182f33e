/// <summary>
/// The int value is the index into EnemyManager's enemy prefabs.
/// </summary>
public enum EnemyType
{
    Enemy1,
    Enemy2,
    Enemy3,
    Enemy4,
    Enemy5,
    Enemy6,
    Enemy7,
    Enemy8,
    Enemy9,
    Enemy10,
    Enemy11,
    Enemy12,
    Enemy13,
    Enemy14
}
