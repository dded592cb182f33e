/*
 * Grants a hero pack's contents after a successful purchase. Every listed hero is unlocked, each
 * bonus item is added, and positive gem and soul bonuses are credited.
 */
using UnityEngine;

public class HeroPackItem : SpecialPackItem<HeroPackData>
{
    protected override void OnPurchaseSuccess()
    {
        // unlock players
        if (Data.heroID != null && Data.heroID.Length > 0)
        {
            foreach (var heroId in Data.heroID)
            {
                GameData.Instance.UnlockPlayer(heroId);
            }
        }

        // give item weapon or others (exp:...)
        if (Data.itemBonus != null && Data.itemBonus.Length > 0)
        {
            foreach (var item in Data.itemBonus)
            {
                GameData.AddNumberItem(item.type, item.value);
            }
        }

        // give gem
        if (Data.gemBonus > 0)
        {
            PrefData.UpdateGem(Data.gemBonus);
        }

        // give soul
        if (Data.soulBonus > 0)
        {
            PrefData.UpdateSoul(Data.soulBonus);
        }

        // Runs after the rewards are given, so the base handler marks the pack owned and refreshes
        // the pack buttons only once the player has them.
        base.OnPurchaseSuccess();
    }
}
