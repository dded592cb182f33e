/*
 * Editor-created shop catalog asset with one list per shop category, and each entry is a
 * serializable row edited in the Inspector. Rows mix soul prices with dollar prices, and tower
 * rows nest a list of per-level stats with a price for each stat.
 */
using System;

using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Purchasing;
[Serializable]
[CreateAssetMenu(fileName = "ShopData", menuName = "GameData/ShopData", order = 1)]
public class ShopData : ScriptableObject
{
	public List<WeaponShopData> Weapons;

	public List<ItemShopData> Items;

	public List<SoulShopData> Soul;

	public List<GemShopData> Gems;

	public List<TowerShopData> Towers;

	public List<SaleShopData> Sale;
}
[Serializable]
public class ItemShopData
{
	public string Name;

	public string Desciption;

	public int Value;

	public int SoulPrice;

	public Sprite Icon;

	/// <summary>
	/// These three enum fields classify the item by its game type, how it is bought and how it is
	/// used.
	/// </summary>
	public ItemGameType Type;

	public BuyType BuyType;

	public UseType UseType;
}
[Serializable]
public class WeaponShopData
{
	public string Name;

	public int SoulPrice;

	/// <summary>
	/// Real-money price, kept as a float beside the integer soul price.
	/// </summary>
	public float DolarPrice;

	public Sprite Icon;

	public bool IsSaleOff;

	public int SaleOffValue;
}
[Serializable]
public class ArmorShopData
{
	public string Name;

	public int SoulPrice;

	public float DolarPrice;

	public Sprite Icon;
}
[Serializable]
public class SoulShopData
{
	public string Name;

	public int SoulPrice;

	public float DolarPrice;

	public Sprite Icon;
}
[Serializable]
public class SaleShopData
{
	public string Name;

	public int SoulPrice;

	public float DolarPrice;

	public Sprite Icon;
}
[Serializable]
public class GemShopData
{
	public string Name;

	public float Price;

	public float Value;

	public Sprite Icon;
}
[Serializable]
public class TowerShopData
{
	public string Name;

	public int Price;

	public string Detail;

	public Sprite Icon;

	/// <summary>
	/// One entry per tower level, each pairing a damage, fire rate and hp value with its own
	/// upgrade price.
	/// </summary>
	public List<TowerUpgradeData> Levels = new List<TowerUpgradeData>();
}
[Serializable]
public class TowerUpgradeData
{
	public float Dam;

	public int DamPrice;

	public float FireRate;

	public int FireRatePrice;

	public float Hp;

	public int HpPrice;
}
