using UnityEngine;

public class GameController : MonoBehaviour
{
    public static GameController Instance;
}
