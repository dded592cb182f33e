using UnityEngine;

public class MapManager : MonoBehaviour
{
    public static MapManager Instance;
}
