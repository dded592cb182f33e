using PathologicalGames;
using TMPro;
using UnityEngine;

public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance;

    public SpawnPool Spawner;
    /// <summary>
    /// A floating number shown where health changes.
    /// </summary>
    public GameObject HpUp;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows value (negative for damage) at position.
    /// </summary>
    public void SpawnHpUp(Vector3 position, int value)
    {
        Transform number = Spawner.Spawn(HpUp);
        number.position = position;
        number.GetComponentInChildren<TextMeshProUGUI>().text = value.ToString();
    }
}
