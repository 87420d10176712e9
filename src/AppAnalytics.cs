/*
 * Sends game analytics to the Igaworks Unity plugin (sessions, Adbrix events, LiveOps pushes) and
 * to Firebase Analytics. Awake starts the plugin, and pause and resume end and restart its
 * session. InitAnalytics stores the user id that purchase order ids use, and it sets up Firebase
 * only after Firebase's dependency check reports success. SendEvent logs each event to Firebase
 * and also sends its name as an Adbrix retention event. RegistLocalNotification schedules three
 * reminder pushes when the notification setting is on.
 */
using System.Text;
using Firebase;
using Firebase.Analytics;

public class AppAnalytics : MonoSingleton<AppAnalytics> {
    private const int kMaxLogSize = 16382;
    /// <summary>
    /// Set by InitAnalytics; until then it is null, and concatenating null yields an order id like
    /// "oid__" followed by the time.
    /// </summary>
    private string m_strUID;
    /// <summary>
    /// Holds UnavailableOther until the asynchronous dependency check writes its result.
    /// </summary>
    Firebase.DependencyStatus dependencyStatus = Firebase.DependencyStatus.UnavailableOther;
    private void Awake() {
        IgaworksUnityAOS.IgaworksUnityPluginAOS.InitPlugin();
    }
    private void OnApplicationPause (bool pauseStatus) {
        if (pauseStatus == true) {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
        } else {
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
            // On resume, LiveOps is resumed after the session is restarted.
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.resume();
        }
    }
    public void InitAnalytics(string guid) {
        m_strUID = guid;
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.setUserId(guid);
        IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.initialize();
        IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.setStackingNotificationOption(true, false, string.Empty, string.Empty, string.Empty, string.Empty);
        // The continuation runs when the dependency check completes. Firebase is set up only on
        // Available; any other status is logged and Firebase is left uninitialised.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => {
            dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available) {
                InitializeFirebase(guid);
            } else {
                UnityEngine.Debug.LogError(
                    "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }
    void InitializeFirebase(string guid) {
        UnityEngine.Debug.Log("Enabling data collection.");
        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        UnityEngine.Debug.Log("Set user properties.");
        // Platforms other than these three get no sign-up method property.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer) {
            Firebase.Analytics.FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Apple");
        } else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android) {
            Firebase.Analytics.FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Google");
        } else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor) {
            Firebase.Analytics.FirebaseAnalytics.SetUserProperty(FirebaseAnalytics.UserPropertySignUpMethod, "Editor");
        } // Set the user's sign up method.
        Firebase.Analytics.FirebaseAnalytics.SetUserId(guid);
    }
    public void SendEvent(string name, string paramName, string paramValue) {
        if(paramValue == null){
            // A null value becomes "0", so Firebase always receives a string value.
            paramValue = "0";
        }
        Firebase.Analytics.FirebaseAnalytics.LogEvent(name , paramName , paramValue);
        AdbrixRetention(name , paramName);
    }
    public void AdbrixFirstTimeExperience(string activityName, string param) {
        // A null param selects the overload without a parameter; the same rule applies in
        // AdbrixRetention.
        if(param == null){
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(activityName);
        }else{
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(activityName, param);
        }
    }
    public void AdbrixRetention(string activityName, string param) {
        if(param == null){
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(activityName);
        }else{
            IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention(activityName, param);
        }
    }
    public void AdbrixPurchase(int productID) {
        // Parallel arrays indexed by productID, so valid ids are 0 to 3. For example, productID 2
        // gives amount 5500, item "sudoku_hint_unlimit" and category "Unlimited hints ".
        int[]    prices = new int[] {1100, 2200, 5500,  2200};
        string[] items = new string[] {"sudoku_hint_5", "sudoku_hint_15", "sudoku_hint_unlimit", "sudoku_no_ads"};
        string[] itemNames = new string[] {"5 hints", "15 hints", "Unlimited hints ", "Remove Ads"};
        // Combines the user id with the current millisecond value, so two purchases by one user
        // get different ids whenever their millisecond values differ.
        string orderId = "oid_" + m_strUID + "_" + ADManager.NowMilliseconds.ToString();
        int amount = prices[productID];
        string itemName = items[productID];
        string itemCategory = itemNames[productID];
        string purchasePlace = "shop";
        // Records a quantity of 1, priced in Korean won, with "shop" as the purchase place.
        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.purchase(orderId, itemName, itemCategory, amount, 1, IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.Currency.KR_KRW, purchasePlace);
    }
    public void AnalyticsLogin() {
    }
    public void AnalyticsProgress() {
    }
    public void AnalyticsScore() {
    }
    public void AnalyticsGroupJoin() {
    }
    public void AnalyticsLevelUp() {
    }
    public void SetPushEnable(bool bEnable) {
        RegistLocalNotification();
    }
    public void CancelLoacalNoti() {
    }
    public void RegistLocalNotification() {
        CancelLoacalNoti();

        // When the setting is off, nothing is scheduled.
        if (DataManager.Instance.settingData.bNotificationOn) {
            string msg = FunnyLocalize.GetString("NOTI_1");
            string msg2 = FunnyLocalize.GetString("NOTI_2");
            string msg3 = FunnyLocalize.GetString("NOTI_3");

            // 24*60*60 = 86400, the number of seconds in a day. The three pushes use 1, 3 and 7
            // times this value (86400, 259200 and 604800), each with a distinct third argument of
            // 1, 2 or 3.
            int NOTI_TIME = 24 * 60 * 60;
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.setNormalClientPushEvent(NOTI_TIME, msg, 1, false);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.setNormalClientPushEvent(NOTI_TIME * 3, msg2, 2, false);
            IgaworksUnityAOS.IgaworksUnityPluginAOS.LiveOps.setNormalClientPushEvent(NOTI_TIME * 7, msg3, 3, false);
        }
    }

}
