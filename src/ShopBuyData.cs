/*
 * Holds two bool lists, one for armors and one for weapons.
 */
using System.Collections.Generic;
public class ShopBuyData
{
	public List<bool> Armors;

	public List<bool> Weapons;
}
