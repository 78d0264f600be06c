/*
 * Wraps the static TapDB analytics calls in a Unity game-framework component, so other code can
 * reach them through the component instance. Each wrapper method forwards its arguments unchanged
 * and adds no checks or state of its own. The component also reads the Android device serial
 * through JNI and keeps the last non-empty value it read in Serial.
 */
using GameFramework.DataTable;
using GameFramework.Event;
using GameFramework.Procedure;
using UnityEngine;
using UnityGameFramework.Runtime;
using UnityEngine.UI;
using GameFramework;
using System.Collections.Generic;

namespace GameMain
{
    public class TapDBComponent : GameFrameworkComponent
    {
        /// <summary>
        /// AppID is a serialized inspector field, and none of the shown methods read it.
        /// </summary>
        [Header("TapDBAppID")]
        public string AppID = "YOUR_TAPDB_APP_ID";

        protected override void Awake()
        {
            base.Awake();
        }

        public string GetSerial
        {
            get
            {
                // Uses Android's Java runtime to read the static Build.SERIAL field, then disposes
                // the Java object to release its reference.
                AndroidJavaObject androidJavaObject = new AndroidJavaObject("android.os.Build");
                string serial = androidJavaObject.GetStatic<string>("SERIAL");
                androidJavaObject.Dispose();
                // Serial is only overwritten by a non-empty read, while the getter returns the raw
                // read either way. For example, after an earlier "ABC", an empty read returns ""
                // but Serial stays "ABC".
                if (!string.IsNullOrEmpty(serial))
                {
                    Serial = serial;
                }
                return serial;
            }
        }

        public string Serial { get; set; }

        public void StartTapDBComponent()
        {
            Debug.Log("start...!!!!!!!!!!");
            // Passes fixed literal arguments and ignores AppID, whereas OnStart takes all four
            // values from its caller.
            TapDB.onStart("mytest", "11111111111111", "v1.0", false);
        }


        public void OnStart(string appid, string channel, string game_version, bool request_permission)
        {
            TapDB.onStart(appid, channel, game_version, request_permission);
        }

        public void OnStop()
        {
            TapDB.onStop();
        }

        public void OnResume() 
        {
            TapDB.onResume();
        }

        public void SetUser(string uid, TGTUserType type, TGTUserSex sex, int age, string user_name) {
            TapDB.setUser(uid, type, sex, age, user_name);
        }

        public void SetLevel(int level) {
            TapDB.setLevel(level);
        }

        public void SetServer(string s) {
            TapDB.setServer(s);
        }

        public void OnChargeRequest(string orderid, string product, int amount, string current_type, int virtual_current_type, string payment) {
            TapDB.onChargeRequest(orderid, product, amount, current_type, virtual_current_type, payment);
        }

        public void onChargeSuccess(string orderid) {
            TapDB.onChargeSuccess(orderid);
        }

        public void onChargeFail(string orderid, string reason) {
            TapDB.onChargeFail(orderid, reason);
        }

        /// <summary>
        /// Takes the full order details in one call, unlike onChargeSuccess, which takes only the
        /// orderid.
        /// </summary>
        public void onChargeOnlySuccess(string orderid, string product, int amount, string current_type, int virtual_current_type, string payment) {
            TapDB.onChargeOnlySuccess(orderid, product, amount, current_type, virtual_current_type, payment);
        }

        public void OnEvent(string event_code, Dictionary<string, object> properties) {
            TapDB.onEvent(event_code, properties);
        }

        public void SetHost(string host) {
            TapDB.setHost(host);
        }

        public void SetCustomEventHost(string host) {
            TapDB.setCustomEventHost(host);
        }
    }

}
