using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One achievement of the list: Level tiers of Config's TotalRequest are claimed, Progress is the
/// count reached.
/// </summary>
public class ItemAchievement : MonoBehaviour
{
    public static event Action<int> OnCheckNumberAchievement;

    private static readonly List<ItemAchievement> Items = new List<ItemAchievement>();

    public ItemAchieConfig Config;

    public int Level;

    public int Progress;

    public bool IsReady
    {
        get { return Level < Config.AchiSetting.TotalRequest.Count && Progress >= Config.AchiSetting.TotalRequest[Level]; }
    }

    private void Awake()
    {
        Items.Add(this);
    }

    private void Start()
    {
        CheckNumberAchievement();
    }

    /// <summary>
    /// Raises OnCheckNumberAchievement with the number of achievements ready to claim.
    /// </summary>
    public static void CheckNumberAchievement()
    {
        int readyCount = 0;
        foreach (ItemAchievement item in Items)
        {
            if (item.IsReady) readyCount++;
        }
        if (OnCheckNumberAchievement != null) OnCheckNumberAchievement(readyCount);
    }

    private void OnDestroy()
    {
        Items.Remove(this);
    }
}
