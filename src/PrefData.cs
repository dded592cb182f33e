using UnityEngine;

public static class PrefData
{
}
