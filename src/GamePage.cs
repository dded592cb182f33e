using UnityEngine;

public class GamePage : MonoBehaviour
{
}
