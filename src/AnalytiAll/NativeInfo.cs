/*
 * Forwards game analytics calls from Unity to Java classes on Android through JNI, holding one
 * static handle to the Java event generator class. StartApp, and ResumeApp through it, creates
 * that handle and reports application start with the current activity, while PauseApp reports
 * stop. Every event method does nothing while the handle is null, so events sent before the first
 * successful StartApp are dropped. Each native call sits in a try block that only logs exceptions,
 * so no method here throws to its caller. When DebugMode is set, a line is logged after each
 * native call that returns.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using AMLogging;

namespace AnalytiAll
{
    public class NativeInfo
    {
        /// <summary>
        /// Created in the static initializer, yet every log call below still checks it for null
        /// before use.
        /// </summary>
        private static AMLogger amLogger = AMLogger.GetInstance("NativeInfo: ");
        /// <summary>
        /// Shared handle to the Java event generator class, set by StartApp and read by every event
        /// method. It stays null until StartApp succeeds once.
        /// </summary>
        private static AndroidJavaClass eventGenerator;

        /// <summary>
        /// Identifier stored by SetParams and returned unchanged by GetInnerID.
        /// </summary>
        private static string innerId = string.Empty;
        /// <summary>
        /// These fields start as string.Empty rather than null, so their getters return a non-null
        /// string.
        /// </summary>
        private static string statUrl = string.Empty;
        private static string deviceInfo = string.Empty;
        private static string geoInfo = string.Empty;
        private static string appInfo = string.Empty;
        /// <summary>
        /// Stored by SetParams together with innerId.
        /// </summary>
        private static string payment = string.Empty;

        private static List<string> ALLOWED_TYPES_OF_PAYMENT = new List<string>();

        /// <summary>
        /// Public and static, so one switch covers every call. When it is true, each native call
        /// that returns without throwing is followed by a log line naming the Java method and its
        /// arguments.
        /// </summary>
        public static bool DebugMode = false;

        /// <summary>
        /// Only stores the two values and sends nothing to Java. Calling it again overwrites both.
        /// </summary>
        public static void SetParams(string _innerID, string _payment)
        {
            innerId = _innerID;
            payment = _payment;
        }

        /// <summary>
        /// Must run before any event method has an effect, because those methods check
        /// eventGenerator first. The two try blocks are independent: if loading the generator class
        /// fails, that is logged and the lifecycle call is still attempted, and a failed lifecycle
        /// call does not undo the new generator handle.
        /// </summary>
        public static void StartApp()
        {
            try
            {
                // If the constructor throws, the assignment never happens and the previous
                // reference is kept. On the first start it stays null, and all events are dropped.
                // A new reference releases the previous one.
                AndroidJavaClass generator = new AndroidJavaClass("com.ssd.analytics.EventGenerator");
                if (eventGenerator != null) { eventGenerator.Dispose(); }
                eventGenerator = generator;
            }
            catch (Exception exc)
            {
                // Only logged, and eventGenerator keeps whatever it held before.
                if (amLogger != null) { amLogger.LogException(exc); }
            }

            try
            {
                AndroidJavaObject mActivity = null;
                // The using block releases only the UnityPlayer class handle; the activity
                // reference taken from it is used after the block, then released with the listener.
                using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    // If reading currentActivity throws, the catch below logs it, and neither the
                    // lifecycle call nor the release of mActivity runs.
                    if (jc != null)
                        mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                }

                // Loaded fresh on each call and released right after, unlike eventGenerator, which
                // is kept between calls.
                AndroidJavaClass lifecycleListener = new AndroidJavaClass("com.ssd.analytics.LifecycleListener");
                if (lifecycleListener != null)
                    lifecycleListener.CallStatic("onApplicationStart", mActivity);
                // Runs only after CallStatic returns, because an exception jumps straight to the
                // catch.
                lifecycleListener.Dispose();
                if (mActivity != null) { mActivity.Dispose(); }

                // Logged after the native call, so a failed start produces an exception log
                // instead of this line.
                if (DebugMode)
                { if (amLogger != null) { amLogger.Log("Call Native. StartApp with: com.ssd.analytics.LifecycleListener.onApplicationStart"); } }
            }
            catch (Exception exc) {
                if (amLogger != null) { amLogger.LogException(exc); }
            }
        }

        /// <summary>
        /// Reports stop to the Java lifecycle class with no arguments. It leaves eventGenerator in
        /// place, so events sent while paused are still forwarded.
        /// </summary>
        public static void PauseApp()
        {
            try
            {
                AndroidJavaClass lifecycleListener = new AndroidJavaClass("com.ssd.analytics.LifecycleListener");
                if (lifecycleListener != null)
                    lifecycleListener.CallStatic("onApplicationStop");
                lifecycleListener.Dispose();

                if (DebugMode)
                {
                    if (amLogger != null) { amLogger.Log("Call Native. PauseApp with: com.ssd.analytics.LifecycleListener.onApplicationStop"); }
                }
            }
            catch (Exception exc)
            {
                if (amLogger != null) { amLogger.LogException(exc); }
            }
        }

        /// <summary>
        /// Resume repeats the full start: a new generator handle replaces and releases the old one,
        /// and onApplicationStart is sent again with the current activity.
        /// </summary>
        public static void ResumeApp()
        {
            StartApp();
        }

        /// <summary>
        /// These return the stored strings as they are, without calling Java.
        /// </summary>
        public static string GetInnerID() { return innerId; }
        public static string GetURL() { return statUrl; }
        public static string GetDeviceInfo() { return deviceInfo; }
        public static string GetGeoInfo() { return geoInfo; }
        public static string GetAppInfo() { return appInfo; }

        /// <summary>
        /// Every event method below follows the same pattern. It does nothing if StartApp has not
        /// set eventGenerator; otherwise it calls one static Java method with the arguments in the
        /// order shown, logs when DebugMode is on, and logs any exception instead of throwing it.
        /// For example, startScene(3, "Menu") calls generateStartSceneEvent(3, "Menu").
        /// </summary>
        public static void startScene(int sceneID, string sceneName)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    // CallStatic builds the Java signature from the argument types, so the Java
                    // side must accept an int followed by a String.
                    eventGenerator.CallStatic("generateStartSceneEvent", sceneID, sceneName);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. startScene with: com.ssd.analytics.EventGenerator.generateStartSceneEvent. sceneID: " + sceneID + ", sceneName: " + sceneName); } }
                }
                catch (Exception exc)
                {
                    // The exception is swallowed after logging, so the caller gets no sign that
                    // the event was not sent.
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Forwards the button name as the only argument.
        /// </summary>
        public static void buttonClick(string buttonName)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateButtonClickEvent", buttonName);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. buttonClick with: com.ssd.analytics.EventGenerator.generateButtonClickEvent. buttonName: " + buttonName); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// volume is passed as a Java int after the name.
        /// </summary>
        public static void lootAppend(string name, int volume)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateLootAppendEvent", name, volume);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. lootAppend with: com.ssd.analytics.EventGenerator.generateLootAppendEvent. name: " + name + ", volume: " + volume); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// The Java call receives name, target and volume in that order, not in the C# parameter
        /// order. For example, lootConsume("gold", 5, "shop") sends ("gold", "shop", 5).
        /// </summary>
        public static void lootConsume(string name, int volume, string target)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateLootConsumeEvent", name, target, volume);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. lootConsume with: com.ssd.analytics.EventGenerator.generateLootConsumeEvent. name: " + name + ", volume: " + volume + ", target: " + target); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// name and mode are sent as two Strings in this order, and levelWin and levelLose take the
        /// same pair.
        /// </summary>
        public static void startLevel(string name, string mode)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateStartLevelEvent", name, mode);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. startLevel with: com.ssd.analytics.EventGenerator.generateStartLevelEvent. name: " + name + ", mode: " + mode); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Calls generateWinLevelEvent with the same argument layout as startLevel.
        /// </summary>
        public static void levelWin(string name, string mode)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateWinLevelEvent", name, mode);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. levelWin with: com.ssd.analytics.EventGenerator.generateWinLevelEvent. name: " + name + ", mode: " + mode); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Sends only the mode, unlike levelLose, which also sends a name.
        /// </summary>
        public static void gameOver(string mode)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateGameOverEvent", mode);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. gameOver with: com.ssd.analytics.EventGenerator.generateGameOverEvent. mode: " + mode); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Same layout as levelWin, but calls generateLevelLoseEvent.
        /// </summary>
        public static void levelLose(string name, string mode)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateLevelLoseEvent", name, mode);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. levelLose with: com.ssd.analytics.EventGenerator.generateLevelLoseEvent. name: " + name + ", mode: " + mode); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Calls the Java method with no arguments.
        /// </summary>
        public static void inappShopButtonClick()
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateInAppShopButtonClickEvent");
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. inappShopButtonClick with: com.ssd.analytics.EventGenerator.generateInAppShopButtonClickEvent"); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Sends name and then inappItemID, both as Strings.
        /// </summary>
        public static void inappItemButtonClick(string name, string inappItemID)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateInAppItemButtonClickEvent", name, inappItemID);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. inappItemButtonClick with: com.ssd.analytics.EventGenerator.generateInAppItemButtonClickEvent. name: " + name + ", inappItemID: " + inappItemID); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// The four purchase outcome methods from here on each send only the item ID, each to its
        /// own Java method.
        /// </summary>
        public static void inappPurchaseCompleted(string inappItemID)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateInAppPurchaseCompletedEvent", inappItemID);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. inappPurchaseCompleted with: com.ssd.analytics.EventGenerator.generateInAppPurchaseCompletedEvent. inappItemID: " + inappItemID); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        public static void inappPurchaseFailed(string inappItemID)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateInAppPurchaseFailedEvent", inappItemID);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. inappPurchaseFailed with: com.ssd.analytics.EventGenerator.generateInAppPurchaseFailedEvent. inappItemID: " + inappItemID); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        public static void inappPurchaseCancelled(string inappItemID)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    // The Java method name is spelled Canceled with one l, while this C# method
                    // uses Cancelled, so the string must match the Java spelling.
                    eventGenerator.CallStatic("generateInAppPurchaseCanceledEvent", inappItemID);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. inappPurchaseCancelled with: com.ssd.analytics.EventGenerator.generateInAppPurchaseCanceledEvent. inappItemID: " + inappItemID); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        public static void inappPurchaseRefunded(string inappItemID)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateInAppPurchaseRefundedEvent", inappItemID);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. inappPurchaseRefunded with: com.ssd.analytics.EventGenerator.generateInAppPurchaseRefundedEvent. inappItemID: " + inappItemID); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Sends a single boolean, so the Java method must accept one boolean argument.
        /// </summary>
        public static void inappPurchaseRestored(bool result)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateInAppPurchaseRestoredEvent", result);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. inappPurchaseRestored with: com.ssd.analytics.EventGenerator.generateInAppPurchaseRestoredEvent. result: " + result); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Takes a single preformatted string, and the attribute's message points to the LogEvent
        /// overload that takes a name and a dictionary. The attribute is applied without the error
        /// flag, so callers get a warning, not a build failure.
        /// </summary>
        [System.ObsoleteAttribute("NativeInfo.LogEvent (string logEventName, System.Collections.Generic.Dictionary<string, string> data)")]
        public static void Custom(string data)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateCustomEvent", data);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. Custom with: com.ssd.analytics.EventGenerator.generateCustomEvent. data: " + data); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Name-only overload. The dictionary overload below calls the same Java method name with
        /// an extra map argument.
        /// </summary>
        public static void LogEvent(string logEventName)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateLogEvent", logEventName);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. LogEvent with: com.ssd.analytics.EventGenerator.generateLogEvent. logEventName: " + logEventName); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Copies data into a new Java HashMap and sends it with the name. An empty dictionary
        /// sends an empty map. A null dictionary throws in the foreach, which is caught and logged,
        /// so no event is sent.
        /// </summary>
        public static void LogEvent(string logEventName, Dictionary<string, string> data)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    // The map stays valid for the whole block, so it can still be passed to
                    // generateLogEvent below before the handle is released.
                    using (AndroidJavaObject javaMap = new AndroidJavaObject("java.util.HashMap"))
                    {
                        // The method ID for HashMap.put is looked up once per call and reused for
                        // every pair, instead of once per entry.
                        System.IntPtr putMethod = AndroidJNIHelper.GetMethodID(javaMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");

                        // One argument array is reused across iterations, and both slots are
                        // overwritten before each put.
                        object[] args = new object[2];
                        foreach (KeyValuePair<string, string> kvp in data)
                        {
                            // Each key and value is wrapped as a Java String and released right
                            // after its put. The Java map holds its own reference to the stored
                            // strings.
                            using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                            {
                                using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
                                {
                                    args[0] = k;
                                    args[1] = v;
                                    // Calls put through raw JNI. Dictionary keys are unique, so
                                    // each call adds a new entry, and the returned previous value
                                    // is ignored.
                                    AndroidJNI.CallObjectMethod(javaMap.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray(args));
                                }
                            }
                        }

                        // Sends the name together with the filled map.
                        eventGenerator.CallStatic("generateLogEvent", logEventName, javaMap);
                        // Concatenating data writes the dictionary's type name, not its entries.
                        if (DebugMode)
                        { if (amLogger != null) { amLogger.Log("Call Native. LogEvent with: com.ssd.analytics.EventGenerator.generateLogEvent. logEventName: " + logEventName + ", data: " + data); } }
                    }
                }
                catch (Exception exc)
                {
                    // Any JNI failure while building the map also lands here, and in that case the
                    // event is not sent.
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Nothing on this side tracks which timed events are open. Any pairing with EndTimedEvent
        /// by name happens only on the Java side.
        /// </summary>
        public static void LogTimedEvent(string timedEventName)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateLogTimedEvent", timedEventName);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. LogTimedEvent with: com.ssd.analytics.EventGenerator.generateLogTimedEvent. timedEventName: " + timedEventName); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Builds the map the same way as LogEvent with data, then calls generateLogTimedEvent
        /// instead.
        /// </summary>
        public static void LogTimedEvent(string timedEventName, Dictionary<string, string> data)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    using (AndroidJavaObject javaMap = new AndroidJavaObject("java.util.HashMap"))
                    {
                        System.IntPtr putMethod = AndroidJNIHelper.GetMethodID(javaMap.GetRawClass(), "put", "(Ljava/lang/Object;Ljava/lang/Object;)Ljava/lang/Object;");

                        object[] args = new object[2];
                        foreach (KeyValuePair<string, string> kvp in data)
                        {
                            using (AndroidJavaObject k = new AndroidJavaObject("java.lang.String", kvp.Key))
                            {
                                using (AndroidJavaObject v = new AndroidJavaObject("java.lang.String", kvp.Value))
                                {
                                    args[0] = k;
                                    args[1] = v;
                                    AndroidJNI.CallObjectMethod(javaMap.GetRawObject(), putMethod, AndroidJNIHelper.CreateJNIArgArray(args));
                                }
                            }
                        }

                        eventGenerator.CallStatic("generateLogTimedEvent", timedEventName, javaMap);
                        if (DebugMode)
                        { if (amLogger != null) { amLogger.Log("Call Native. LogTimedEvent with: com.ssd.analytics.EventGenerator.generateLogTimedEvent. timedEventName: " + timedEventName + ", data: " + data); } }
                    }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }

        /// <summary>
        /// Sends only the name, with no check that a matching LogTimedEvent was sent first.
        /// </summary>
        public static void EndTimedEvent(string timedEventName)
        {
            if (eventGenerator != null)
            {
                try
                {
                    if (eventGenerator == null) { eventGenerator = new AndroidJavaClass("com.ssd.analytics.EventGenerator"); }
                    eventGenerator.CallStatic("generateEndTimedEvent", timedEventName);
                    if (DebugMode)
                    { if (amLogger != null) { amLogger.Log("Call Native. EndTimedEvent with: com.ssd.analytics.EventGenerator.generateEndTimedEvent. timedEventName: " + timedEventName); } }
                }
                catch (Exception exc)
                {
                    if (amLogger != null) { amLogger.LogException(exc); }
                }
            }
        }
    }
}
