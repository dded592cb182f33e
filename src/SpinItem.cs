/*
 * Shows or hides a selection highlight on one spin item. EditorInit, run from the Inspector
 * context menu, fills in Select and Icon from child objects before the toggles are used.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class SpinItem : MonoBehaviour
{
    public Image Select;
    public Image Icon;

    Color _alphaColor = new Color(1f, 1f, 1f, 0f);

    [ContextMenu("Init")]
    public void EditorInit()
    {
        // Needs direct children named exactly "Select" and "Icon"; if either is missing, Find
        // returns null and this line throws.
        Select = transform.Find("Select").GetComponent<Image>();
        Icon = transform.Find("Icon").GetComponent<Image>();
    }

    public void ResetItem()
    {
        Select.gameObject.SetActive(false);
    }

    public void SetSelect()
    {
        Select.gameObject.SetActive(true);
    }

    public void SetDeselect()
    {
        Select.gameObject.SetActive(false);
    }
}
