using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of options where one is selected: SelectObjs[i] is the highlight of option i.
/// </summary>
public class ShopGroup : MonoBehaviour
{
    public List<GameObject> SelectObjs = new List<GameObject>();

    public void SelectItem(int index)
    {
        for (int i = 0; i < SelectObjs.Count; i++)
        {
            SelectObjs[i].SetActive(i == index);
        }
    }
}
