/*
 * Tests the EventBus, the analytics builder and Firebase wrapper, and GameSetting start-up.
 * EventBus subscribers are keyed by payload type, string or int, and the tests check delivery,
 * removal by equal delegates and changes made during a dispatch. The analytics tests read
 * FirebaseAnalytics.LoggedEvents, formatted by Logged, to see what each EventBuilder chain or
 * Firebase call sent. The GameSetting tests set the static Build.IsDebug and fields from JSON, run
 * two seconds, then inspect frame rate, ads preloading and the fps counter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;
using Sydelio.Common;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EventBusTests : EngineTest
    {
        /// <summary>
        /// Empty types used only as dispatch keys.
        /// </summary>
        private class Ping { }
        private class Pong { }

        [Fact]
        public void EachBusReachesOnlyItsKeyAndUnRegisterTakesAnEqualDelegate()
        {
            var pings = new List<Ping>();
            var pongs = new List<Pong>();
            var byString = new List<object>();
            var byInt = new List<object>();
            int bare = 0;
            // A parameterless handler under a type key still runs when that type is dispatched.
            Action onPing = () => bare++;
            EventBus.Register<Ping>(pings.Add);
            EventBus.Register<Ping>(onPing);
            EventBus.Register<Pong>(pongs.Add);
            EventBus.Register("fw.1", byString.Add);
            EventBus.Register(1, byInt.Add);

            var ping = new Ping();
            EventBus.Dispatch(ping);
            EventBus.Dispatch("fw.1", "s");
            EventBus.Dispatch(1, 7);
            // Keys with no subscriber take the dispatch without reaching the fw.1 or 1 handlers.
            EventBus.Dispatch("fw.2", "other key");
            EventBus.Dispatch(2, "other key");

            Assert.Equal(new[] { ping }, pings);
            Assert.Equal(1, bare);
            Assert.Empty(pongs);
            Assert.Equal(new object[] { "s" }, byString);
            Assert.Equal(new object[] { 7 }, byInt);

            // Fresh delegates, equal to the registered ones.
            EventBus.UnRegister<Ping>(pings.Add);
            EventBus.UnRegister<Ping>(onPing);
            EventBus.UnRegister("fw.1", byString.Add);
            EventBus.UnRegister(1, byInt.Add);
            EventBus.Dispatch(new Ping());
            EventBus.Dispatch("fw.1", "t");
            EventBus.Dispatch(1, 8);
            Assert.Single(pings);
            Assert.Equal(1, bare);
            Assert.Single(byString);
            Assert.Single(byInt);
        }

        [Fact]
        public void TwoHandlersOfOneObjectBothReceiveAndUnRegisterLeavesTheOther()
        {
            var a = new List<object>();
            var b = new List<object>();
            // Lambdas in one scope capture through one shared closure object, so first and second
            // share a target and differ only by method; removing first must leave second.
            Action<Ping> first = p => a.Add(p), second = p => b.Add(p);
            Action<object> third = o => a.Add(o), fourth = o => b.Add(o);
            EventBus.Register(first);
            EventBus.Register(second);
            EventBus.Register("fw.two", third);
            EventBus.Register("fw.two", fourth);
            EventBus.Register(2, third);
            EventBus.Register(2, fourth);
            // Round 1 gives each list 3 entries; after first and third are removed, round 2 adds
            // only to b, so a stays at 3 and b reaches 6.
            for (int round = 1; round <= 2; round++)
            {
                EventBus.Dispatch(new Ping());
                EventBus.Dispatch("fw.two", "s");
                EventBus.Dispatch(2, 2);
                Assert.Equal(3, a.Count);
                Assert.Equal(3 * round, b.Count);
                EventBus.UnRegister(first);
                EventBus.UnRegister("fw.two", third);
                EventBus.UnRegister(2, third);
            }
        }

        [Fact]
        public void ParameterlessKeySubscribersRunOnEachDispatch()
        {
            int byString = 0, byInt = 0;
            Action onString = () => byString++;
            EventBus.Register("fw.bare", onString);
            // The payload, null or 5, is ignored: two calls before removal, none after.
            EventBus.Dispatch("fw.bare", null);
            EventBus.Dispatch("fw.bare", 5);
            EventBus.UnRegister("fw.bare", onString);
            EventBus.Dispatch("fw.bare", null);
            Assert.Equal(2, byString);
            Action onInt = () => byInt++;
            EventBus.Register(9, onInt);
            EventBus.Dispatch(9, null);
            Assert.Equal(1, byInt);
        }

        [Fact]
        public void ACallbackThatLeavesAndBringsAnotherDuringDispatchLetsTheOthersRun()
        {
            var got = new List<string>();
            Action<Ping> onPing = null;
            Action<object> onString = null, onInt = null;
            // Each of these removes itself and adds a new handler mid-dispatch. The expected list
            // shows the removal does not skip the handler after it, and a handler added during a
            // dispatch first runs on the next one: originals once, joined once, stays twice.
            onPing = p => { got.Add("ping"); EventBus.UnRegister(onPing); EventBus.Register<Ping>(q => got.Add("ping joined")); };
            onString = o => { got.Add("string"); EventBus.UnRegister("fw.join", onString); EventBus.Register("fw.join", q => got.Add("string joined")); };
            onInt = o => { got.Add("int"); EventBus.UnRegister(3, onInt); EventBus.Register(3, q => got.Add("int joined")); };
            EventBus.Register(onPing);
            EventBus.Register<Ping>(p => got.Add("ping stays"));
            EventBus.Register("fw.join", onString);
            EventBus.Register("fw.join", o => got.Add("string stays"));
            EventBus.Register(3, onInt);
            EventBus.Register(3, o => got.Add("int stays"));
            for (int round = 0; round < 2; round++)
            {
                EventBus.Dispatch(new Ping());
                EventBus.Dispatch("fw.join", null);
                EventBus.Dispatch(3, null);
            }
            // Sorted because the order between handlers is not asserted.
            got.Sort(StringComparer.Ordinal);
            Assert.Equal(new[] { "int", "int joined", "int stays", "int stays", "ping", "ping joined", "ping stays", "ping stays",
                "string", "string joined", "string stays", "string stays" }, got);
        }

        [Fact]
        public void SubscriberComponentsReceiveWhileEnabledAndUntilDestroyed()
        {
            var whileEnabled = new List<Pong>();
            var untilDestroyed = new List<Pong>();
            // The disable subscriber misses the dispatch made while it is disabled, and the
            // destroy subscriber misses only the one after destroy, so each ends with 2.
            var a = new GameObject("a").AddComponent<EvenBusDisableSubscriber>();
            a.SetSubscribeCaller<Pong>(whileEnabled.Add);
            var b = new GameObject("b").AddComponent<EventBusDestroySubscriber>();
            b.SetSubscribeCaller<Pong>(untilDestroyed.Add);

            EventBus.Dispatch(new Pong());
            a.enabled = false;
            EventBus.Dispatch(new Pong());
            a.enabled = true;
            UnityEngine.Object.Destroy(b.gameObject);
            // The frame lets the destroy complete before the last dispatch.
            Engine.Step(1 / 60f);
            EventBus.Dispatch(new Pong());

            Assert.Equal(2, whileEnabled.Count);
            Assert.Equal(2, untilDestroyed.Count);
        }
    }

    public class AnalyticsTests : EngineTest
    {
        private static string[] Logged()
        {
            // Each event becomes its name, a colon, then its parameters joined by commas, with
            // each Parameter printed as name=value.
            return FirebaseAnalytics.LoggedEvents.Select(e => e.Name + ": " + string.Join<Parameter>(", ", e.Parameters)).ToArray();
        }

        [Fact]
        public void BuilderChainsSendTheParametersBuiltAndTheBuilderIsReused()
        {
            var first = EventBuilder.LevelStart("1-2");
            first.Send();
            // Send recycles the builder and Create hands the same instance back, so a builder must
            // not be kept after Send.
            Assert.True(first.IsRecycled);
            var next = EventBuilder.Create("shop");
            Assert.Same(first, next);
            Assert.False(next.IsRecycled);
            next.Price(5, EventBuilder.Currency.Gem).Quantity(2).ItemCategory(EventBuilder.Category.Skin).Send();
            // A string ItemClass goes to item_variant, an int to value.
            EventBuilder.Create("skin").ItemClass("gold").ItemClass(9).Send();
            // Earn names Coin as the currency by default.
            EventBuilder.Earn(30).Send();
            EventBuilder.ItemAction("buy", "sword").Send();
            EventBuilder.DailyReward("3").Send();
            EventBuilder.LevelStart().Send();
            // An empty item_name logs a message and is left out, but the event is still sent with
            // its quantity.
            var log = WidgetTests.Logged(() => EventBuilder.Create("item").ItemName("").Quantity(1).Send());
            Assert.Contains("parameterValue of [item_name] must not be  empty", log);

            Assert.Equal(new[]
            {
                "level_start: level_name=1-2",
                "shop: virtual_currency_name=Gem, value=5, quantity=2, item_category=Skin",
                "skin: item_variant=gold, value=9",
                "earn_virtual_currency: value=30, virtual_currency_name=Coin",
                "item_buy: item_name=sword",
                "reward_daily: day=3",
                "level_start: ",
                "item: quantity=1"
            }, Logged());
        }

        [Fact]
        public void LevelCompleteCarriesFirstTimeOnlyTheFirstTime()
        {
            // first_time=1 rides only on the first completion of each level name.
            EventBuilder.LevelComplete("1-1").Send();
            EventBuilder.LevelComplete("1-1").Send();
            EventBuilder.LevelComplete("1-2").Send();
            Assert.Equal(new[]
            {
                "level_end: level_name=1-1, first_time=1",
                "level_end: level_name=1-1",
                "level_end: level_name=1-2, first_time=1"
            }, Logged());
        }

        [Fact]
        public void FirebaseServiceLogsAppOpenOnceAndEachLogReachesAnalytics()
        {
            // The first use of the singleton logs app_open, so it heads the expected list.
            var firebase = Sydelio.Common.Firebase.Instance;
            Assert.Same(firebase, Sydelio.Common.Firebase.Instance);
            firebase.Log("a");
            firebase.Log("b", "s", "v");
            firebase.Log("c", "l", 2L);
            firebase.Log("d", "d", 4.0);
            firebase.Log("e", "i", 3);
            firebase.Log("f", new Parameter("p", "q"), new Parameter("r", 4L));
            // LogCount logs its parameter with value 1, or no parameter when that is null.
            firebase.LogCount("g", "n");
            firebase.LogCount("h", null);
            firebase.SetUserProperty("current_level", "5");
            firebase.SetUserProperty("hero", "2");

            Assert.Equal(new[] { "app_open: ", "a: ", "b: s=v", "c: l=2", "d: d=4", "e: i=3", "f: p=q, r=4", "g: n=1", "h: " }, Logged());
            Assert.Equal("5", FirebaseAnalytics.UserProperties["current_level"]);
            Assert.Equal("2", FirebaseAnalytics.UserProperties["hero"]);
        }
    }

    public class GameSettingTests : EngineTest
    {
        /// <summary>
        /// Only the first row, a debug build with the fps display on and a 30 target, keeps 30; the
        /// other rows expect 300.
        /// </summary>
        [Theory]
        [InlineData(30, true, true, true, 30)]
        [InlineData(30, false, true, false, 300)]
        [InlineData(0, true, false, true, 300)]
        public void FrameRateAdsAndFpsCounterFollowTheSettings(int targetFps, bool showFps, bool debug, bool preloadAds, int expectedRate)
        {
            // Build.IsDebug is static, so it is set before the component starts and reset after
            // the run to keep it out of later tests.
            Build.IsDebug = debug;
            var setting = new GameObject("settings").AddComponent<GameSetting>();
            JsonUtility.FromJsonOverwrite("{\"targetFps\":" + targetFps + ",\"ShowFpsDebug\":" + (showFps ? "true" : "false")
                + ",\"preloadAds\":" + (preloadAds ? "true" : "false") + "}", setting);
            // Set after the JSON so the counter can be checked for this anchor.
            setting.fpsAnchor = TextAnchor.LowerRight;
            Engine.Run(2f);
            Build.IsDebug = false;

            Assert.Equal(expectedRate, Application.targetFrameRate);
            var ads = UnityEngine.Object.FindObjectOfType<Ads>();
            // With preloading off there may be no Ads object, which counts as zero preloads.
            Assert.Equal(preloadAds ? 1 : 0, ads == null ? 0 : ads.PreloadCount);
            var counter = setting.GetComponent<FpsCounter>();
            Assert.Equal(showFps && debug, counter != null);
            if (counter != null)
            {
                Assert.Equal(TextAnchor.LowerRight, counter.anchor);
                // The counter measures about 60 frames per second over the run.
                Assert.InRange(counter.Fps, 59f, 61f);
            }
        }
    }
}
