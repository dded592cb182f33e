/*
 * Plain data record; the constructor starts LevelClickCurr at -1 and both counters at zero.
 */
using UnityEngine;

public class SaveLevelClick
{
    public int LevelClickCurr;
    public int CountClick;
    public int ZoneLevel;

    public SaveLevelClick()
    {
        LevelClickCurr = -1;
        CountClick = 0;
        ZoneLevel = 0;
    }

}
