/*
 * Serializable player progress holding currency counts, zone entries and upgrades; ItemConsumtion
 * pairs an item type with a quantity.
 */
using System.Collections.Generic;

using System;

using UnityEngine;


using UnityEngine.UI;

[Serializable]
public class UserGameData
{
	public int NumSoul;

	public int NumGem;

	public List<ZoneInfor> ZoneData = new List<ZoneInfor>();

	public UpgradeData UpgradeData = new UpgradeData();
}
public class ItemConsumtion
{
	public ItemGameType Index;

	public int Number;
}
