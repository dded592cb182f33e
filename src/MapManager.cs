using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;

public class MapManager : MonoBehaviour
{
    public static MapManager Instance;

    /// <summary>
    /// Walls of the playing area; bosses stay between them.
    /// </summary>
    public Transform LimitLeft;
    public Transform LimitRight;
    public ProCamera2D ProCam;
    public ProCamera2DNumericBoundaries ProCamBounds;
    public Gate Gate1;
    public Gate Gate2;
    /// <summary>
    /// One background prefab per chapter; its MoveFollowXCam holds the variants.
    /// </summary>
    [SerializeField] private List<GameObject> backgrounds;
    [SerializeField] private Transform backgroundParent;

    private GameObject currentBackground;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the background of chapter (from 1) with only its variant on.
    /// </summary>
    public void LoadNewBackground(int chapter, int variant)
    {
        ClearMap();
        currentBackground = Instantiate(backgrounds[chapter - 1], backgroundParent);
        currentBackground.SetActive(true);
        currentBackground.GetComponent<MoveFollowXCam>().UpdateBackgroundFollow(variant);
    }

    public void ClearMap()
    {
        if (currentBackground != null)
            Destroy(currentBackground);
        currentBackground = null;
    }
}
