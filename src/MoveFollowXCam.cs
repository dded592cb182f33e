/*
 * Shows only the Follows entry at the given index; an out-of-range index throws after every entry
 * has been deactivated.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveFollowXCam : MonoBehaviour
{
    public List<GameObject> Follows;

    public void UpdateBackgroundFollow(int index)
    {
        foreach(var obj in Follows)
        {
            obj.SetActive(false);
        }
        Follows[index].SetActive(true);
    }
}
