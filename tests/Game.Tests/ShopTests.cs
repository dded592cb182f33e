/*
 * Exercises the shop screens: the hero upgrade panel paid in souls or gems, the special pack
 * offers bought through the store, and the more-games reward. The constructor builds the
 * singletons these screens reach for: GameData, SoundController, NotifyPage, and a PageManager
 * with its popup, upgrade page, coin object and zone page. The helpers Make, Set and Get wire and
 * read serialized fields by name, as a scene would. Click only presses buttons a player could
 * reach. Results are read back from PrefData balances, PlayerPrefs keys,
 * FirebaseAnalytics.LoggedEvents, the NotifyPage message and the clips played on the captured
 * AudioSource.
 */
using System.Linq;
using System.Reflection;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : EngineTest
    {
        /// <summary>
        /// Distinct sprite instances, so Assert.Same can tell which currency icon and hero icon the
        /// panel picked.
        /// </summary>
        readonly Sprite soul = new Sprite(), gem = new Sprite(), icon = new Sprite();
        /// <summary>
        /// The AudioSource placed in the SoundController's effectSource field; its PlayedClips
        /// shows how many tap sounds the shop played.
        /// </summary>
        AudioSource sound;

        /// <summary>
        /// xUnit makes a new instance per test, so this setup runs again before every test.
        /// </summary>
        public ShopTests()
        {
            var gd = Make<GameData>("GameData");
            gd.PlayerSelectIcons = new[] { icon };
            gd.SpriteCache.Soul = soul;
            gd.SpriteCache.Gem = gem;
            var sc = Make<SoundController>("Sound");
            sc.TapButton = new SoundInfor { Clip = AudioClip.Create("tap", 1, 1, 1, false) };
            sound = Set(sc, "effectSource", sc.gameObject.AddComponent<AudioSource>());
            Make<NotifyPage>("Notify").TxtMessage = Make<Text>("Message");
            var pm = Make<PageManager>("Pages");
            pm.GamePopup = Make<GamePopup>("Popup");
            pm.UpGradePage = Make<UpgradePage>("Upgrade");
            pm.NumberCoinObj = new GameObject("Coins");
            // The zone object is made inactive before ZonePage is added, so the page's activation
            // code waits until a test activates it.
            var zone = new GameObject("Zone");
            zone.SetActive(false);
            pm.ZonePage = zone.AddComponent<ZonePage>();
        }

        /// <summary>
        /// A null parent leaves the new object at the root.
        /// </summary>
        static T Make<T>(string name, Transform parent = null) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Returns the value it wrote so a call can be nested in an expression, as PackItem does
        /// with the buy button.
        /// </summary>
        static T Set<T>(object target, string field, T value)
        {
            AdventureScene.Set(target, field, value);
            return value;
        }

        /// <summary>
        /// Walks up the base types because GetField does not return private fields declared on a
        /// base class. If no type in the chain has the field, t becomes null once object is passed,
        /// and the loop throws NullReferenceException.
        /// </summary>
        static T Get<T>(object target, string field)
        {
            var t = target.GetType();
            FieldInfo f = null;
            for (; f == null; t = t.BaseType) f = t.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return (T)f.GetValue(target);
        }

        /// <summary>
        /// Fails the test when the button is disabled or hidden in the hierarchy, so a click that a
        /// player could not make never reaches onClick.
        /// </summary>
        static void Click(Button button)
        {
            Assert.True(button.interactable && button.gameObject.activeInHierarchy, button.name + " can't be clicked");
            button.onClick.Invoke();
        }

        // Builds the panel with every serialized field wired, as the scene does.
        static UpgradePlayerPanel BuildPanel()
        {
            // Field names must match the panel's serialized fields exactly, because Set finds them
            // by name.
            var p = Make<UpgradePlayerPanel>("Panel");
            var t = p.transform;
            foreach (var n in new[] { "txtName", "txtPriceDam", "txtPriceHp" }) Set(p, n, Make<Text>(n, t));
            foreach (var n in new[] { "hpCurencycon", "damageCurencyIcon", "iconView" }) Set(p, n, Make<Image>(n, t));
            foreach (var n in new[] { "btnUpgradeDam", "btnUpgradeHp" }) Set(p, n, Make<Button>(n, t));
            foreach (var n in new[] { "hpMaxLabel", "damageMaxLabel", "focusHp", "focusDamage", "panelUpgrade" }) Set(p, n, Make<RectTransform>(n, t).gameObject);
            foreach (var n in new[] { "groupUpgradeDamage", "groupUpgradeHp" }) Set(p, n, Make<CanvasGroup>(n, t));
            foreach (var n in new[] { "animFocusHp", "animFocusDamage" }) Set(p, n, Make<Animation>(n, t));
            Set(p, "_newCombo", Make<NewComboNotify>("NewCombo", t));
            Set(Get<NewComboNotify>(p, "_newCombo"), "txtCombo", Make<Text>("ComboText", t));
            // The combo notice starts hidden so a test can see it appear after an upgrade.
            Get<NewComboNotify>(p, "_newCombo").gameObject.SetActive(false);
            Set(p, "_viewComboControl", Make<ViewComboControl>("Combos", t));
            Set(Get<ViewComboControl>(p, "_viewComboControl"), "lockIcons", new GameObject[0]);
            // Each of the four progress bars gets five segment Images, and each segment has a
            // child Image named Inner.
            foreach (var n in new[] { "progressHPBar1", "progressHPBar2", "progressDamageBar1", "progressDamageBar2" })
                Set(p, n, Enumerable.Range(0, 5).Select(i => { var img = Make<Image>(n + i, t); Make<Image>("Inner", img.transform); return img; }).ToArray());
            // Five level colors, all red.
            Set(p, "levelColors", Enumerable.Repeat(Color.red, 5).ToArray());
            return p;
        }

        /// <summary>
        /// With 1000 souls and the HP guide step unfinished, the panel shows the first hero: HP
        /// costs 150 souls at level 1, one bar segment is lit, and damage is locked. One HP upgrade
        /// leaves 850 souls, level 2 and a next price of 200. It also sets PowerLevling to 1, logs
        /// select_content with player0, hp and 2, and plays one tap. A damage upgrade then costs
        /// another 150, leaving 700, and ends the guide: HP unlocks and panelUpgrade hides.
        /// </summary>
        [Fact]
        public void HeroUpgradeSpendsSoulsRaisesLevelAndMovesTheGuide()
        {
            var p = BuildPanel();
            GameData.AddNumSouls(1000);
            p.SetButtonState(PrefData.FinisUpgradeHp);
            p.ShowPlayerInfo(0);
            // One short step runs a frame before the displayed values are checked.
            Engine.Step(0.02f);

            Assert.Equal("Swordman", Get<Text>(p, "txtName").text);
            Assert.Same(icon, Get<Image>(p, "iconView").sprite);
            Assert.Equal("150", Get<Text>(p, "txtPriceHp").text);
            Assert.Same(soul, Get<Image>(p, "hpCurencycon").sprite);
            Assert.Equal(Color.white, Get<Image[]>(p, "progressHPBar1")[0].color);
            Assert.NotEqual(Color.white, Get<Image[]>(p, "progressHPBar1")[1].color);
            Assert.False(Get<Button>(p, "btnUpgradeDam").interactable);

            Click(Get<Button>(p, "btnUpgradeHp"));

            Assert.Equal(850, PrefData.GetSoul());
            Assert.Equal(2, GameData.Instance.GetOwnedPlayer(0).CurrentHPLevel);
            Assert.Equal("200", Get<Text>(p, "txtPriceHp").text);
            Assert.Equal(1, PlayerPrefs.GetInt("PowerLevling"));
            var e = FirebaseAnalytics.LoggedEvents.Last();
            Assert.Equal(FirebaseAnalytics.EventSelectContent, e.Name);
            Assert.Equal(new object[] { "player0", "hp", 2L }, e.Parameters.Select(x => x.Value).ToArray());
            Assert.Single(sound.PlayedClips);
            // The guide moves on: HP is locked, damage is open and highlighted.
            Assert.False(Get<Button>(p, "btnUpgradeHp").interactable);
            Assert.True(Get<GameObject>(p, "focusDamage").activeSelf);

            Click(Get<Button>(p, "btnUpgradeDam"));
            Assert.Equal(700, PrefData.GetSoul());
            Assert.Equal(2, GameData.Instance.GetOwnedPlayer(0).CurrentDamageLevel);
            Assert.True(Get<Button>(p, "btnUpgradeHp").interactable);
            Assert.False(Get<GameObject>(p, "panelUpgrade").activeSelf);
        }

        /// <summary>
        /// Damage level 50 is preset so damage shows its max label and hides its button. HP level
        /// 30 is priced at 10 gems with the gem icon. With only 5 gems the purchase is refused with
        /// "Not enough gems!": no gems are spent, the level stays 30, PowerLevling stays 0, no
        /// analytics event is logged and FinisUpgradeHp stays false. With 105 gems it succeeds,
        /// leaving 95, raising HP to 31 and showing "New combo 6".
        /// </summary>
        [Fact]
        public void GemUpgradeIsRefusedWhenShortAndACapAndComboShow()
        {
            PlayerPrefs.SetInt("PlayerDamageLevel0", 50);
            PlayerPrefs.SetInt("PlayerHPLevel0", 30);
            GameData.AddNumGems(5);
            var p = BuildPanel();
            p.ShowPlayerInfo(0);
            Engine.Step(0.02f);

            Assert.True(Get<GameObject>(p, "damageMaxLabel").activeSelf);
            Assert.False(Get<Button>(p, "btnUpgradeDam").gameObject.activeSelf);
            Assert.Equal("10", Get<Text>(p, "txtPriceHp").text);
            Assert.Same(gem, Get<Image>(p, "hpCurencycon").sprite);

            Click(Get<Button>(p, "btnUpgradeHp"));
            Assert.Equal(5, PrefData.GetGem());
            Assert.Equal(30, GameData.Instance.GetOwnedPlayer(0).CurrentHPLevel);
            Assert.Equal(0, PlayerPrefs.GetInt("PowerLevling"));
            Assert.Empty(FirebaseAnalytics.LoggedEvents);
            Assert.False(PrefData.FinisUpgradeHp);
            Assert.Equal("Not enough gems!", NotifyPage.Instance.TxtMessage.text);

            GameData.AddNumGems(100);
            Click(Get<Button>(p, "btnUpgradeHp"));
            Assert.Equal(95, PrefData.GetGem());
            Assert.Equal(31, GameData.Instance.GetOwnedPlayer(0).CurrentHPLevel);
            Assert.True(Get<NewComboNotify>(p, "_newCombo").gameObject.activeSelf);
            Assert.Equal("New combo 6", Get<Text>(Get<NewComboNotify>(p, "_newCombo"), "txtCombo").text);
        }

        /// <summary>
        /// Builds one inactive pack item with price texts, a background, a buy button and a close
        /// button, stores it in the panel field of the same name and returns it.
        /// </summary>
        static T PackItem<T>(SpecialPackPanel panel, string name) where T : Component
        {
            var it = Make<T>(name);
            foreach (var n in new[] { "priceOriginText", "priceText", "savePercentText" }) Set(it, n, Make<Text>(n, it.transform));
            Set(it, "mainBg", Make<Image>("Bg", it.transform));
            // The Label text sits under the buy button so GetComponentInChildren finds it when the
            // button reads "Owned".
            Make<Text>("Label", Set(it, "buyButton", Make<Button>("Buy", it.transform)).transform);
            Set(it, "closeButton", Make<Button>("Close", it.transform));
            it.gameObject.SetActive(false);
            return Set(panel, name, it);
        }

        /// <summary>
        /// Hangs a SpecialPackManager on the zone page with its panel, four entry buttons, a
        /// starter item with a countdown and time text, and five hero pack items.
        /// </summary>
        static SpecialPackManager BuildPacks(out SpecialPackPanel panel)
        {
            var m = PageManager.Instance.ZonePage.SpecialPackManager = Make<SpecialPackManager>("Packs");
            panel = Set(m, "specialPackPanel", Make<SpecialPackPanel>("PackPanel"));
            foreach (var n in new[] { "dailyHeroPackBtn", "shadowLadyPackBtn", "starterPackBtn", "premiumPackBtn" }) Set(m, n, Make<Button>(n));
            var starter = PackItem<StarterPackItem>(panel, "starterPack");
            Set(starter, "_countDown", starter.gameObject.AddComponent<LocalCountDown>());
            Set(starter, "txtTimeCountDown", Make<Text>("Time", starter.transform));
            foreach (var n in new[] { "premiumPack", "shadowLadyPack", "shadowReaperPack", "lightBringerPack", "samuraiPack" }) PackItem<HeroPackItem>(panel, n);
            return m;
        }

        /// <summary>
        /// True when the named pack item on the panel is itself active.
        /// </summary>
        static bool Shown(SpecialPackPanel panel, string name)
        {
            return Get<Component>(panel, name).gameObject.activeSelf;
        }

        /// <summary>
        /// Owning the shadow lady pack keeps that item and its entry button hidden, and premium is
        /// not shown at start. Exactly one of the three daily hero packs appears, and it must match
        /// GetDailyPack. The starter shows $1.99, down from $4.99, saving 60 %.
        /// </summary>
        [Fact]
        public void StartShowPackShowsTheAvailablePacksAndEntryButtons()
        {
            var m = BuildPacks(out var panel);
            PrefData.SetOwnedPack("com.overdrive.shadowladypack");
            bool closed = false;
            m.StartShowPack(() => closed = true);

            var starter = Get<StarterPackItem>(panel, "starterPack");
            Assert.True(starter.gameObject.activeSelf);
            Assert.False(Shown(panel, "shadowLadyPack") || Shown(panel, "premiumPack"));
            var daily = new[] { "shadowReaperPack", "lightBringerPack", "samuraiPack" }.Select(n => Get<HeroPackItem>(panel, n)).Single(i => i.gameObject.activeSelf);
            Assert.Equal(GameData.Instance.SpecialPackData.GetDailyPack().key, daily.Data.key);
            Assert.Equal("$1.99", Get<Text>(starter, "priceText").text);
            Assert.Equal("$4.99", Get<Text>(starter, "priceOriginText").text);
            Assert.Equal("60 %", Get<Text>(starter, "savePercentText").text);

            // Closing the daily item leaves the callback uncalled; it runs only once the starter
            // item is closed as well.
            Click(Get<Button>(daily, "closeButton"));
            Assert.False(closed);
            Click(Get<Button>(starter, "closeButton"));
            Assert.True(closed && !starter.gameObject.activeSelf);

            // Calling the update twice must give the same buttons as once.
            m.UpdateAvaiablePacksButton();
            m.UpdateAvaiablePacksButton();
            Assert.False(Get<Button>(m, "shadowLadyPackBtn").gameObject.activeSelf);
            Assert.True(Get<Button>(m, "premiumPackBtn").gameObject.activeSelf && Get<Button>(m, "dailyHeroPackBtn").gameObject.activeSelf);
            Click(Get<Button>(m, "starterPackBtn"));
            Assert.True(starter.gameObject.activeSelf);
            // Of the three clicks, only the entry button played the tap sound.
            Assert.Single(sound.PlayedClips);
        }

        /// <summary>
        /// Without approval the buy click grants nothing: gems stay 0, the pack is not owned, and
        /// hero 4 stays at damage level -1. After ApproveNextPurchase the same click unlocks hero 4
        /// at level 1 and grants 5 of item type 0, 100 gems and 10000 souls. It marks the pack
        /// owned, disables the button with "Owned", shows "Successfully" and hides the pack's entry
        /// button.
        /// </summary>
        [Fact]
        public void HeroPackIsGrantedOnlyWhenTheStoreApproves()
        {
            var m = BuildPacks(out var panel);
            m.StartShowPack();
            m.UpdateAvaiablePacksButton();
            var lady = Get<HeroPackItem>(panel, "shadowLadyPack");
            var buy = Get<Button>(lady, "buyButton");

            Click(buy);
            Assert.Equal(0, PrefData.GetGem());
            Assert.False(PrefData.IsOwnedPack(lady.Data.key));
            Assert.Equal(-1, GameData.Instance.GetOwnedPlayer(4).CurrentDamageLevel);

            Store.BillingService.ApproveNextPurchase();
            Click(buy);
            Assert.Equal(1, GameData.Instance.GetOwnedPlayer(4).CurrentDamageLevel);
            Assert.Equal(5, PrefData.GetItem((ItemGameType)0));
            Assert.Equal(100, PrefData.GetGem());
            Assert.Equal(10000, PrefData.GetSoul());
            Assert.True(PrefData.IsOwnedPack(lady.Data.key));
            Assert.False(buy.interactable);
            Assert.Equal("Owned", buy.GetComponentInChildren<Text>().text);
            Assert.Equal("Successfully", NotifyPage.Instance.TxtMessage.text);
            Assert.False(Get<Button>(m, "shadowLadyPackBtn").gameObject.activeSelf);
        }

        /// <summary>
        /// With a 3 s countdown, 1.5 s in the text reads 00:00:02 and the starter is still
        /// available; at 3.5 s it has run out and the starter is no longer offered.
        /// </summary>
        [Fact]
        public void StarterPackCountdownEndMarksItOwned()
        {
            var m = BuildPacks(out var panel);
            var starter = Get<StarterPackItem>(panel, "starterPack");
            Set(Get<LocalCountDown>(starter, "_countDown"), "duration", 3f);
            m.StartShowPack();
            Engine.Run(1.5f);
            Assert.Equal("00:00:02", Get<Text>(starter, "txtTimeCountDown").text);
            Assert.True(m.IsStarterPackAvailable);
            Engine.Run(2f);
            Assert.False(m.IsStarterPackAvailable);
        }

        /// <summary>
        /// Activating the zone page alone shows the starter, hides the owned shadow lady button and
        /// leaves the premium entry button working.
        /// </summary>
        [Fact]
        public void OpeningTheZonePageSetsUpItsPackButtonsAndShowsThePacks()
        {
            var m = BuildPacks(out var panel);
            PrefData.SetOwnedPack("com.overdrive.shadowladypack");
            PageManager.Instance.ZonePage.gameObject.SetActive(true);
            Assert.True(Shown(panel, "starterPack"));
            Assert.False(Get<Button>(m, "shadowLadyPackBtn").gameObject.activeSelf);
            Click(Get<Button>(m, "premiumPackBtn"));
            Assert.True(Shown(panel, "premiumPack"));
        }

        /// <summary>
        /// After an approved premium purchase the manager reports premium as unavailable and hides
        /// its entry button.
        /// </summary>
        [Fact]
        public void BoughtPremiumPackIsOwnedUnderPremiumPackAndItsButtonHides()
        {
            var m = BuildPacks(out var panel);
            PageManager.Instance.ZonePage.gameObject.SetActive(true);
            Click(Get<Button>(m, "premiumPackBtn"));
            Store.BillingService.ApproveNextPurchase();
            Click(Get<Button>(Get<HeroPackItem>(panel, "premiumPack"), "buyButton"));
            Assert.False(m.IsPremiumPackAvailble);
            Assert.False(Get<Button>(m, "premiumPackBtn").gameObject.activeSelf);
        }

        /// <summary>
        /// The page is offered once: the SwordMan button grants 5000 souls and 50 gems, opens the
        /// store link, and hides the page. CheckShow then turns false.
        /// </summary>
        [Fact]
        public void MoreGamesRewardsOnceAndOpensTheStore()
        {
            var page = Make<MoreGamePage>("MoreGames");
            Assert.True(MoreGamePage.CheckShow());
            page.ButtonSwordMan();
            Assert.Equal(5000, PrefData.GetSoul());
            Assert.Equal(50, PrefData.GetGem());
            Assert.Equal("market://details?id=com.swordman.monsterhunter", Application.LastOpenedUrl);
            Assert.False(page.gameObject.activeSelf);
            Assert.False(MoreGamePage.CheckShow());
        }
    }
}
