using UnityEngine;

public class GamePopup : MonoBehaviour
{
}
