/*
 * Builds and sends analytics events through Firebase Analytics. EventBuilder objects come from
 * SafeObjectPool. A static factory calls Create, which sets the event name, and chained calls then
 * append Parameter entries to a list. Send logs the event and hands the builder back to the pool,
 * so each builder serves one event. The Firebase service works on its own: in OnServiceInit it
 * logs app open and sets session options, and its Log overloads send events directly, print them
 * in debug builds, and catch and log any exception from the SDK.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

namespace Sydelio.Common
{
    public class EventBuilder : IPoolable, IPoolType
    {
        /// <summary>
        /// ItemCategory(Category) turns these into strings through Const.FastToString before
        /// storing them.
        /// </summary>
        public enum Category
        {
            Weapon,
            Revive,
            Ship,
            Character,
            Skin,
            Currency,
            Trading,
            Support
        }

        /// <summary>
        /// Price(double, Currency) writes the member name via ToString, e.g. Currency.Gem gives
        /// "Gem"; Earn converts through Events.FastToString instead.
        /// </summary>
        public enum Currency
        {
            Iap,
            Usd,
            Coin,
            Gem,
            Gold,
            Silver,
            Diamond,
            Samita,
            Crystal
        }
        
        /// <summary>
        /// Set only by Create, and read by Send as the Firebase event name.
        /// </summary>
        private string eventName;

        /// <summary>
        /// Parameters in the order they were added; Send logs them as given, and OnRecycled empties
        /// the list.
        /// </summary>
        private System.Collections.Generic.List<Parameter> _parameters = new System.Collections.Generic.List<Parameter>();

        public EventBuilder()
        {
        }
        
        /// <summary>
        /// Clearing here keeps a pooled builder from carrying the last event's parameters into the
        /// next one.
        /// </summary>
        public void OnRecycled()
        {
            _parameters.Clear();
        }
        
        
        /// <summary>
        /// Nothing in this class sets this flag; CheckIsRecycle2Cache reads it to log misuse.
        /// </summary>
        public bool IsRecycled{ get; set; }


        /// <summary>
        /// An empty or null name or value is logged and skipped, and the builder is still returned,
        /// so a chain goes on without that parameter; e.g. ItemName(null) adds nothing.
        /// </summary>
        public EventBuilder AddParameter(string parameterName, string parameterValue)
        {
            if (string.IsNullOrEmpty(parameterName))
            {
                Logs.LogError("parameterName must not be  empty");
                return this;
            }
            if(string.IsNullOrEmpty(parameterValue))
            {
                Logs.LogErrorFormat("parameterValue of [{0}] must not be  empty",parameterName);
                return this;
            }
            // Only logs on a recycled builder; the parameter is added anyway.
            CheckIsRecycle2Cache();
            _parameters.Add(new Parameter(parameterName, parameterValue));
            return this;
        }
        
        /// <summary>
        /// Only the name is checked; any number, including 0 or a negative one, is stored as a long
        /// parameter.
        /// </summary>
        public EventBuilder AddParameter(string parameterName, long parameterValue)
        {
            if (string.IsNullOrEmpty(parameterName))
            {
                Debug.Log("parameterName must not be  empty");
                return this;
            }
            CheckIsRecycle2Cache();
            _parameters.Add(new Parameter(parameterName, parameterValue));
            return this;
        }

        public EventBuilder AddParameter(string parameterName, double parameterValue)
        {
            if (string.IsNullOrEmpty(parameterName))
            {
                Debug.Log("parameterValue must not be  empty");
                return this;
            }
            CheckIsRecycle2Cache();
            _parameters.Add(new Parameter(parameterName, parameterValue));
            return this;
        }

        /// <summary>
        /// Each of these wrappers stores its value under a standard Firebase parameter constant
        /// through the string overload, so a null or empty value is dropped with a logged error.
        /// </summary>
        public EventBuilder LevelName(string levelName)
        {
            AddParameter(FirebaseAnalytics.ParameterLevelName, levelName);
            return this;
        }
        
        public EventBuilder ItemName(string itemName)
        {
            AddParameter(FirebaseAnalytics.ParameterItemName, itemName);
            return this;
        }
        
        public EventBuilder Location(string location)
        {
            AddParameter(FirebaseAnalytics.ParameterLocation, location);
            return this;
        }
        
        public EventBuilder ItemCategory(Category category)
        {
            return ItemCategory(Const.FastToString(category));
        }
        public EventBuilder ItemCategory(string category)
        {
            AddParameter(FirebaseAnalytics.ParameterItemCategory, category);
            return this;
        }
        
        /// <summary>
        /// The string form stores under the item variant parameter.
        /// </summary>
        public EventBuilder ItemClass(string itemClass)
        {
            return AddParameter(FirebaseAnalytics.ParameterItemVariant, itemClass);
        }
        
         /// <summary>
         /// Despite the name, this records the price under the value parameter, not under the item
         /// variant.
         /// </summary>
         public EventBuilder ItemClass(double price)
        {
            return AddParameter(FirebaseAnalytics.ParameterValue, price);
        }
         
         public EventBuilder Score(string score)
         {
             return AddParameter(FirebaseAnalytics.ParameterScore, score);
         }

         public EventBuilder Price(double price, Currency currency = Currency.Coin)
        {
            return Price(price, currency.ToString());
        }

         
         /// <summary>
         /// Adds the currency name, then the value; if the name is empty only the value is kept,
         /// since each AddParameter checks its own input.
         /// </summary>
         public EventBuilder Price(double price, string currencyName)
         {
             AddParameter(FirebaseAnalytics.ParameterVirtualCurrencyName, currencyName);
             // The numeric price goes under the value parameter; the currency name goes under the
             // virtual currency name parameter.
             AddParameter(FirebaseAnalytics.ParameterValue, price);
             return this;
         }

         public EventBuilder Quantity(long quantity)
         {
             AddParameter(FirebaseAnalytics.ParameterQuantity, quantity);
             return this;
         }

          
         /// <summary>
         /// Stored as the long 1 because the 1L literal selects the long overload.
         /// </summary>
         public EventBuilder FirstTime()
         {
             return AddParameter("first_time", 1L);
         }

         /// <summary>
         /// Logs an error but neither throws nor returns early, so callers carry on after it.
         /// </summary>
         private void CheckIsRecycle2Cache()
        {
            if (IsRecycled)
            {
                UnityEngine.Debug.LogError("Object is Recycled please create one");
            }
        }

        /// <summary>
        /// The builder comes from the pool in whatever state Allocate leaves; only eventName is set
        /// here, and the caller's chain adds the parameters.
        /// </summary>
        public static EventBuilder Create(string eventName)
        {
            var eventBuilder = SafeObjectPool<EventBuilder>.Instance.Allocate();
            eventBuilder.eventName = eventName;
            return eventBuilder;
        }

        public static EventBuilder Earn(double price, Currency currency = Currency.Coin)
        {
            return Earn(price, Events.FastToString(currency));
        }

        /// <summary>
        /// Here the value is added before the currency name, the opposite order to Price.
        /// </summary>
        public static EventBuilder Earn(double price, string currencyName)
        {
            return Create(FirebaseAnalytics.EventEarnVirtualCurrency)
                    .AddParameter(FirebaseAnalytics.ParameterValue, price)
                    .AddParameter(FirebaseAnalytics.ParameterVirtualCurrencyName ,currencyName);
        }
        
        /// <summary>
        /// The event name is "item_" plus the action, e.g. action "equip" gives "item_equip".
        /// </summary>
        public static EventBuilder ItemAction(string action, string itemName)
        {
            return Create("item_" + action)
                .ItemName(itemName);
        }

        /// <summary>
        /// These factories fix the event name and add only the item name; callers chain more
        /// parameters before Send.
        /// </summary>
        public static EventBuilder InAppPurchase(string itemName)
        {
            return Create("iap")
                .ItemName(itemName);
        }

        public static EventBuilder BuyItem(string itemName)
        {
            return Create("item_buy")
                .ItemName(itemName);
        }

        public static EventBuilder BuildItem(string itemName)
        {
            return Create("item_build").ItemName(itemName);
        }

        public static EventBuilder SellItem(string itemName)
        {
            return Create("item_sell").ItemName(itemName);
        }

        public static EventBuilder UseItem(string itemName)
        {
            return Create("item_use").ItemName(itemName);
        }

        public static EventBuilder UpgradeItem(string itemName)
        {
            return Create("item_up").ItemName(itemName);
        }

        public static EventBuilder RewardItem(string itemName)
        {
            return Create("item_reward").ItemName(itemName);
        }

        /// <summary>
        /// The day is sent as a string under the "day" parameter, so an empty day leaves the event
        /// without it.
        /// </summary>
        public static EventBuilder DailyReward(string day)
        {
            return Create("reward_daily").AddParameter("day", day);
        }
        public static EventBuilder Ads(string location)
        {
            return Create("ads")
                .Location(location);
        }

        /// <summary>
        /// With the default null, ItemName logs an error and adds nothing, so the event is sent
        /// with no parameters.
        /// </summary>
        public static EventBuilder TutorialBegin(string itemName = null)
        {
            return Create(FirebaseAnalytics.EventTutorialBegin).ItemName(itemName);
        }

        public static EventBuilder TutorialComplete(string itemName)
        {
            return Create(FirebaseAnalytics.EventTutorialComplete).ItemName(itemName);
        }

        /// <summary>
        /// Without a level name, LevelName drops the parameter with a logged error.
        /// </summary>
        public static EventBuilder LevelStart(string levelName = null)
        {
            return Create(FirebaseAnalytics.EventLevelStart).LevelName(levelName);
        }

        public static EventBuilder LevelReplay(string levelName = null)
        {
            return Create("level_replay").LevelName(levelName);
        }

        public static EventBuilder LevelGameOver(string levelName = null)
        {
            return Create("level_failed").LevelName(levelName);
        }
        
        /// <summary>
        /// Completion is checked and recorded while building, before Send, so the level counts as
        /// completed even if this builder is never sent; only the first call for a level adds
        /// first_time.
        /// </summary>
        public static EventBuilder LevelComplete(string levelName = null)
        {
            var levelBuilder = Create(FirebaseAnalytics.EventLevelEnd).LevelName(levelName);
            var isFirstTimeComplete = !Users.IsCompletedLevel(levelName);
            if (isFirstTimeComplete)
            {
                Users.SetLevelComplete(levelName);
                levelBuilder.FirstTime();
            }
            return levelBuilder;
        }
     
        /// <summary>
        /// The count picks the LogEvent overload: 0 parameters sends the name only, 1 sends that
        /// Parameter, and 2 or more send an array copy of the list.
        /// </summary>
        public void Send()
        {
            CheckIsRecycle2Cache();
            var parametersCount = _parameters.Count;
            if (parametersCount < 1)
            {
                FirebaseAnalytics.LogEvent(eventName);
            }
            else if (parametersCount < 2)
            {
                FirebaseAnalytics.LogEvent(eventName, _parameters[0]);
            }
            else
            {
                FirebaseAnalytics.LogEvent(eventName, _parameters.ToArray());
            }
            // Every Send returns the builder to the pool, so the caller must drop its reference
            // afterwards.
            Recycle2Cache();
        }

        /// <summary>
        /// Also the way to return a builder that will not be sent, e.g. after deciding not to log.
        /// </summary>
        public void Recycle2Cache()
        {
            SafeObjectPool<EventBuilder>.Instance.Recycle(this);
        }
    }
    
    
    public class Firebase : MonoService<Firebase>
    {
        private DependencyStatus _dependencyStatus = DependencyStatus.UnavailableOther;

        /// <summary>
        /// Runs the Firebase setup when the service base calls OnServiceInit.
        /// </summary>
        public override void OnServiceInit()
        {
            InitializeFirebase();
        }

        /// <summary>
        /// Unlike the Log overloads, this has no try/catch, so an exception from the SDK reaches
        /// the caller.
        /// </summary>
        public void SetUserProperty(string key, string value)
        {
            FirebaseAnalytics.SetUserProperty(key, value);
        }

        /// <summary>
        /// Logs app open before enabling collection, then sets a 10-second minimum session and a
        /// 20-minute session timeout from the TimeSpan(hours, minutes, seconds) arguments.
        /// </summary>
        void InitializeFirebase()
        {
            Debug.Log("Initialize Firebase Analytics");
            Log(FirebaseAnalytics.EventAppOpen);
            FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
            FirebaseAnalytics.SetMinimumSessionDuration(new System.TimeSpan(0,0,10));
            FirebaseAnalytics.SetSessionTimeoutDuration(new System.TimeSpan(0,20,0));
        }

        /// <summary>
        /// Each typed Log overload follows one pattern: print in debug builds, call LogEvent, and
        /// log any exception instead of rethrowing it.
        /// </summary>
        public void Log(string name, string parameterName, string parameterValue)
        {
            if (Build.IsDebug)
            {
                Debug.LogFormat("[FIREBASE-EVENT] [{0}]->[{1}={2}]",name,parameterName,parameterValue);
            }

            try
            {
                FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
            }
            catch (System.Exception e)
            {
                LogErrorDebug(e);
            }
        }
        
        public void Log(string name, string parameterName, double parameterValue)
        {
            if (Build.IsDebug)
            {
                Debug.LogFormat("[FIREBASE-EVENT] [{0}]->[{1}={2}]",name,parameterName,parameterValue);
            }

            try
            {
                FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
            }
            catch (System.Exception e)
            {
                LogErrorDebug(e);
            }
        }

        /// <summary>
        /// Only the exception message is logged, not its stack trace.
        /// </summary>
        private void LogErrorDebug(System.Exception e)
        {
            Debug.LogErrorFormat("Error when LogEvent firebase {0}", e.Message);
        }
        
        public void Log(string name, string parameterName, long parameterValue)
        {
            if (Build.IsDebug)
            {
                Debug.LogFormat("[FIREBASE-EVENT] [{0}]->[{1}={2}]",name,parameterName,parameterValue);
            }

            try
            {
                FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
            }
            catch (System.Exception e)
            {
                LogErrorDebug(e);
            }
        }
        
        /// <summary>
        /// An empty parameterName logs the bare event; otherwise the literal 1 selects the int
        /// overload, e.g. LogCount("shop", "open") sends shop with open=1.
        /// </summary>
        public void LogCount(string name, string parameterName)
        {
            if (string.IsNullOrEmpty(parameterName))
            {
                Log(name);
            }
            else
            {
                Log(name, parameterName, 1);
            }
        }
        
        /// <summary>
        /// Passes the same string as both the screen name and the screen class.
        /// </summary>
        public void LogOpenScreen(string name)
        {
            try
            {
                FirebaseAnalytics.SetCurrentScreen(name, name);
            }
            catch (System.Exception e)
            {
                LogErrorDebug(e);
            }
        }

        public void Log(string name, string parameterName, int parameterValue)
        {
            if (Build.IsDebug)
            {
                Debug.LogFormat("[FIREBASE-EVENT] [{0}]->[{1}={2}]",name,parameterName,parameterValue);
            }

            try
            {
                FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
            }
            catch (System.Exception e)
            {
                LogErrorDebug(e);
            }
        }

        public void Log(string name)
        {
            if (Build.IsDebug)
            {
                Debug.LogFormat("[FIREBASE-EVENT] [{0}]",name);
            }
            try
            {
                FirebaseAnalytics.LogEvent(name);
            }
            catch (System.Exception e)
            {
                LogErrorDebug(e);
            }
        }

        /// <summary>
        /// Debug output shows only the parameter count, not the names or values.
        /// </summary>
        public void Log(string name, params Parameter[] parameters)
        {
            if (Build.IsDebug)
            {
                Debug.LogFormat("[FIREBASE-EVENT] [{0}] parameters count = {1}",name, parameters.Length);
            }
            try
            {
                FirebaseAnalytics.LogEvent(name, parameters);
            }
            catch (System.Exception e)
            {
                LogErrorDebug(e);
            }
        }
    }
}
