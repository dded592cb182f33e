/// <summary>
/// Mini boss kinds, fourteen members valued 0 to 13 in declaration order.
/// </summary>
public enum MiniBossType
{
    MiniBoss1,
    MiniBoss2,
    MiniBoss3,
    MiniBoss4,
    MiniBoss5,
    MiniBoss6,
    MiniBoss7,
    MiniBoss8,
    MiniBoss9,
    MiniBoss10,
    MiniBoss11,
    MiniBoss12,
    MiniBoss13,
    MiniBoss14
}
