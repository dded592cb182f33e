/*
 * Adds a countdown to the starter pack and grants its rewards on purchase. Start hooks the
 * countdown so each tick writes the remaining time. Once the countdown reports done, the starter
 * key is stored as owned, which the manager then treats as unavailable. Purchase rewards match the
 * hero pack's, without unlocking heroes.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarterPackItem : SpecialPackItem<StarterPackData>
{
    [SerializeField] private LocalCountDown _countDown;
    [SerializeField] private Text txtTimeCountDown;

    // Use this for initialization
    void Start()
    {
        SetupCountDown();
    }

    private void SetupCountDown()
    {
        // The handlers are attached in Start, so they exist only after the object has started
        // once.
        _countDown.OnTick += delegate { txtTimeCountDown.text = _countDown.GetTime(); };
        _countDown.OnStateChanged += delegate
        {
            if (_countDown.Done)
            {
                PrefData.SetOwnedPack("com.overdrive.startedpack");
            }
        };

        // The countdown is started here only when it reports done and the object is active in the
        // hierarchy.
        if (gameObject.activeInHierarchy && _countDown.Done)
        {
            _countDown.StartCountDown();
        }
    }

    protected override void OnPurchaseSuccess()
    {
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

        // Called last so ownership and the button refresh follow the rewards.
        base.OnPurchaseSuccess();
    }
}
