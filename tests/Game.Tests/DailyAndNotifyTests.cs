/*
 * Drives game UI components through the simulated engine, which the base class resets before each
 * test. Add wires a component's fields on an inactive object before activating it, and Engine.Step
 * and Engine.Run then advance frames and seconds. The daily login tests share the static
 * DailyLoginPage.SaveDayDaily, so each one sets or clears it first. The badge tests check the
 * count ButtonNotify shows after ModePage shows and after ItemAchievement recounts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class DailyAndNotifyTests : EngineTest
    {
        /// <summary>
        /// In Unity a component added to an inactive object gets no Awake or OnEnable until the
        /// object activates, so the wire callback fills the fields first and the component's
        /// start-up code runs at SetActive(true) with them in place.
        /// </summary>
        static T Add<T>(System.Action<T> wire) where T : Component
        {
            var go = new GameObject(typeof(T).Name);
            go.SetActive(false);
            T c = go.AddComponent<T>();
            wire(c);
            go.SetActive(true);
            return c;
        }

        static GameObject Obj(bool active)
        {
            var go = new GameObject();
            go.SetActive(active);
            return go;
        }

        /// <summary>
        /// A tile's Id is its day number: day n reads ReceivedDate[n - 1] and is the open day when
        /// DayReward equals n. It starts with the clamp image hidden, the hidden marker shown and
        /// the select box hidden, so each assert proves the page changed them.
        /// </summary>
        static ItemDailyLogin Tile(int id)
        {
            return Add<ItemDailyLogin>(t =>
            {
                t.Id = id;
                t.ImgClamp = Obj(false).AddComponent<Image>();
                t.ImgHidden = Obj(true);
                t.BoxSelect = Obj(false);
            });
        }

        [Fact]
        public void DailyLoginTilesFollowClaimsAndCountDown()
        {
            // Day 1 is claimed and DayReward is 2, so tile 1 shows claimed, tile 2 is open and
            // tile 3 waits for the 5 second countdown.
            DailyLoginPage.SaveDayDaily = new SaveDayDaily { ReceivedDate = new bool[7], DayReward = 2 };
            DailyLoginPage.SaveDayDaily.ReceivedDate[0] = true;
            DailyLoginPage page = Add<DailyLoginPage>(p => { p.BtnClamp = Obj(true).AddComponent<Button>(); p.TimeCountDown = 5f; });
            // dead3 duplicates day 3 and is destroyed before the countdown ends, to show a
            // destroyed tile is skipped.
            ItemDailyLogin day1 = Tile(1), day2 = Tile(2), day3 = Tile(3), dead3 = Tile(3);
            Engine.Step(1 / 60f);

            Assert.True(day1.ImgClamp.gameObject.activeSelf);
            Assert.False(day1.BoxSelect.activeSelf);
            Assert.True(day2.BoxSelect.activeSelf);
            Assert.False(day2.ImgHidden.activeSelf);
            Assert.False(day2.ImgClamp.gameObject.activeSelf);
            Assert.False(day3.BoxSelect.activeSelf);

            // Claiming marks ReceivedDate[1], locks the button and turns tile 2 to its claimed
            // look.
            page.BtnClamp.onClick.Invoke();
            Assert.True(DailyLoginPage.SaveDayDaily.ReceivedDate[1]);
            Assert.False(page.BtnClamp.interactable);
            Assert.True(day2.ImgClamp.gameObject.activeSelf);
            Assert.False(day2.BoxSelect.activeSelf);
            Assert.True(day2.ImgHidden.activeSelf);

            Object.Destroy(dead3.gameObject);
            // After 4 of the 5 seconds day 3 is still closed; the extra 1.2 s passes the end at
            // 5.2 s, so DayReward moves to 3 and the button unlocks.
            Engine.Run(4f);
            Assert.False(day3.BoxSelect.activeSelf);
            Engine.Run(1.2f);
            Assert.Equal(3, DailyLoginPage.SaveDayDaily.DayReward);
            Assert.True(page.BtnClamp.interactable);
            Assert.True(day3.BoxSelect.activeSelf);
            Assert.False(day3.ImgHidden.activeSelf);
            Assert.False(dead3.BoxSelect.activeSelf);
        }

        [Fact]
        public void DailyLoginClaimIsSavedAndTheNextDayOpensWhenThePageReopens()
        {
            // With no save in memory the click must build one and store it for the reload below.
            DailyLoginPage.SaveDayDaily = null;
            DailyLoginPage page = Add<DailyLoginPage>(p => p.BtnClamp = Obj(true).AddComponent<Button>());
            page.BtnClamp.onClick.Invoke();
            page.gameObject.SetActive(false);
            DailyLoginPage.SaveDayDaily = null; // a restart reads the save back
            page.gameObject.SetActive(true);
            Assert.True(DailyLoginPage.SaveDayDaily.ReceivedDate[0]);
            Assert.False(page.BtnClamp.interactable);

            page.gameObject.SetActive(false);
            // Reopening with the countdown at zero advances DayReward from 1 to 2 and unlocks the
            // button.
            page.TimeCountDown = 0f; // the countdown has passed
            page.gameObject.SetActive(true);
            Assert.Equal(2, DailyLoginPage.SaveDayDaily.DayReward);
            Assert.True(page.BtnClamp.interactable);
        }

        static ButtonNotify Badge()
        {
            // The badge starts hidden and, with no count yet, shows "0" as soon as it is active.
            return Add<ButtonNotify>(b => { b.NotifyObj = Obj(false); b.TxtNumber = Obj(true).AddComponent<Text>(); });
        }

        [Fact]
        public void QuestBadgeCountsReadyQuestsOnEachModePageShow()
        {
            // Targets 3 and 5 against progress 3 and 1 leave one quest ready; later progress 7
            // makes both ready, and marking both received drops the count to 0 and hides the
            // badge.
            QuestData data = ScriptableObject.CreateInstance<QuestData>();
            data.DailyQuest.Add(new DailyQuestData { Target = 3 });
            data.DailyQuest.Add(new DailyQuestData { Target = 5 });
            DailyQuestStatitic quests = Add<DailyQuestStatitic>(q =>
            {
                q.QuestData = data;
                q.Progress = new List<int> { 3, 1 };
                q.Completed = new List<bool> { false, false };
                q.Received = new List<bool> { false, false };
            });
            ButtonNotify badge = Badge();
            Assert.False(badge.NotifyObj.activeSelf);
            Assert.Equal("0", badge.TxtNumber.text);

            ModePage mode = Add<ModePage>(m => { });
            Engine.Step(1 / 60f);
            Assert.True(badge.NotifyObj.activeSelf);
            Assert.Equal("1", badge.TxtNumber.text);

            quests.Progress[1] = 7;
            mode.gameObject.SetActive(false);
            mode.gameObject.SetActive(true);
            Assert.Equal("2", badge.TxtNumber.text);

            quests.Received[0] = quests.Received[1] = true;
            mode.gameObject.SetActive(false);
            mode.gameObject.SetActive(true);
            Assert.False(badge.NotifyObj.activeSelf);
            Assert.Equal("0", badge.TxtNumber.text);
        }

        [Fact]
        public void AchievementCountEventUpdatesBadge()
        {
            ButtonNotify badge = Badge();
            Engine.Step(1 / 60f);
            ItemAchieConfig config = ScriptableObject.CreateInstance<ItemAchieConfig>();
            // Per-level thresholds: level 0 needs 10 and level 1 needs 50. Progress 12 at level 0
            // and 60 at level 1 are ready, 5 at level 0 is not, so the count is 2.
            config.AchiSetting.TotalRequest.AddRange(new[] { 10, 50 });
            ItemAchievement ready = Add<ItemAchievement>(a => { a.Config = config; a.Progress = 12; });
            Add<ItemAchievement>(a => { a.Config = config; a.Progress = 5; });
            Add<ItemAchievement>(a => { a.Config = config; a.Progress = 60; a.Level = 1; });
            Engine.Step(1 / 60f);
            Assert.True(badge.NotifyObj.activeSelf);
            Assert.Equal("2", badge.TxtNumber.text);

            // Raising the first item to level 1 puts its 12 under 50, so the static recount gives
            // 1.
            ready.Level = 1;
            ItemAchievement.CheckNumberAchievement();
            Assert.Equal("1", badge.TxtNumber.text);

            // A destroyed badge no longer hears the count.
            UnityEngine.Object.Destroy(badge.gameObject);
            Engine.Step(1 / 60f);
            // This would make the count 2 again, but the destroyed badge keeps 1.
            ready.Level = 0;
            ItemAchievement.CheckNumberAchievement();
            Assert.Equal("1", badge.TxtNumber.text);
        }

        [Fact]
        public void IntroShowsItsObjectsInTwoGroupsAndSkipShowsCompletePopup()
        {
            var objs = new List<GameObject>();
            for (int i = 0; i < 7; i++) objs.Add(Obj(true));
            Obj(true).AddComponent<PageManager>().GamePopup = Obj(false).AddComponent<GamePopup>();
            Intro4Controll intro = Add<Intro4Controll>(c => c.ListGameObject = objs);
            // Renders each object's active flag in order, so "1100000" means only the first two
            // are shown.
            System.Func<string> shown = () => string.Concat(objs.ConvertAll(o => o.activeSelf ? "1" : "0"));

            Assert.Equal("0000000", shown());
            // One object appears after 1 s and the next after 2 s; by 4 s the first four are
            // shown.
            Engine.Run(1f);
            Assert.Equal("1000000", shown());
            Engine.Run(1f);
            Assert.Equal("1100000", shown());
            Engine.Run(2f);
            Assert.Equal("1111000", shown());
            // By 6.2 s the first group of four is hidden and the second group of three has started
            // with the fifth.
            Engine.Run(2.2f);
            Assert.Equal("0000100", shown());
            Engine.Run(2f);
            Assert.Equal("0000111", shown());

            intro.OnButtonSkipClick();
            Assert.True(PageManager.Instance.GamePopup.gameObject.activeSelf);
            Engine.Step(1 / 60f);
            // Unity's overloaded == reports a destroyed object as null, so after one frame the
            // skipped intro is gone.
            Assert.True(intro == null);
        }

        [Fact]
        public void CloudDataShowsProcessingForEachRequest()
        {
            NotifyPage notify = Obj(true).AddComponent<NotifyPage>();
            notify.TxtMessage = Obj(true).AddComponent<Text>();
            notify.gameObject.SetActive(false);

            CloudData cloud = Obj(true).AddComponent<CloudData>();
            cloud.SaveUserGameData();
            Assert.True(notify.gameObject.activeSelf);
            Assert.Equal("Processing...", notify.TxtMessage.text);
            // The backup has ended, so the next request runs too.
            notify.gameObject.SetActive(false);
            cloud.LoadUserGameData();
            Assert.True(notify.gameObject.activeSelf);
        }

        [Fact]
        public void TowerItemClickSelectsItsIndexInTheTowerGroup()
        {
            // Only the first select marker starts on; clicking item 2 must leave exactly the third
            // one on.
            var selects = new List<GameObject> { Obj(true), Obj(false), Obj(false) };
            UpgradeWeaponGroup group = Obj(true).AddComponent<UpgradeWeaponGroup>();
            group.SelectObjs = selects;
            Add<UpgradePage>(p => p.UpgradeTowerGroup = group);
            UpgradeTowerItem item = Obj(true).AddComponent<UpgradeTowerItem>();
            item.Index = 2;
            Button button = item.gameObject.AddComponent<Button>();
            button.onClick.AddListener(item.OnClick);

            button.onClick.Invoke();
            Assert.Equal(new[] { false, false, true }, selects.ConvertAll(o => o.activeSelf).ToArray());
        }
    }
}
