using UnityEngine;

/// <summary>
/// The combo list: the first combos, as many as the hero's combo level, show unlocked.
/// </summary>
public class ViewComboControl : MonoBehaviour
{
    [SerializeField] private GameObject[] lockIcons;

    public void SetCombos(int comboLevel)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < lockIcons.Length; i++)
        {
            lockIcons[i].SetActive(i >= comboLevel);
        }
    }
}
