/*
 * Holds the scene's page and popup references under a static Instance, set in Awake, for other
 * scripts to reach.
 */
using UnityEngine;

public class PageManager : MonoBehaviour
{
    public static PageManager Instance;

    public GamePage GamePage;

    public GamePopup GamePopup;
    public ZonePage ZonePage;
    public UpgradePage UpGradePage;
    public GameObject NumberCoinObj;
    public BeforeFightPage BeforeFight;

    void Awake()
    {
        Instance = this;
    }
}
