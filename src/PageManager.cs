using UnityEngine;

public class PageManager : MonoBehaviour
{
    public static PageManager Instance;

    public GamePopup GamePopup;
}
