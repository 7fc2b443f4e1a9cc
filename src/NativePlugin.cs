using System.Runtime.InteropServices;
using UnityEngine;
using Belravio;

namespace NekoKaidan
{
    public class NativePlugin
    {
        /// <summary>
        /// Java class name the Android side is looked up by. Outside an iOS build, each public method
        /// below builds a fresh AndroidJavaClass and disposes it once the static call returns; an
        /// iOS build calls the __Internal function declared for it instead, where there is one.
        /// </summary>
        const string PluginName = "jp.garlaren.superstairs.NativePlugin";

        [DllImport ("__Internal")]
        static extern void _sendAnalyticsScreen(string screen);

        [DllImport ("__Internal")]
        static extern void _sendAnalyticsClickEvent(string screen, string label);
        
        [DllImport ("__Internal")]
        static extern void _openSuperBoysPage();
        
        [DllImport ("__Internal")]
        static extern void _share(string text, string url);

        [DllImport ("__Internal")]
        static extern void _showReviewPage();
        
        [DllImport ("__Internal")]
        static extern void _sendAdbrixEvent(string eventName);

        #region 解析

        /// <summary>
        /// Reports a screen view through the Java method "sendAnalyticsScreenEvent"; the string
        /// must match that method name exactly.
        /// </summary>
        public static void SendAnalyticsScreen(string screenName)
        {
#if UNITY_IPHONE && !UNITY_EDITOR
            _sendAnalyticsScreen(screenName);
#else
            using (AndroidJavaClass cls = new AndroidJavaClass(PluginName)) {
                cls.CallStatic("sendAnalyticsScreenEvent", screenName);
            }
#endif
        }

        /// <summary>
        /// Reports a click as a screen/label pair; the arguments go to Java in this order.
        /// </summary>
        public static void SendAnalyticsClick(string screenName, string labelName)
        {
#if UNITY_IPHONE && !UNITY_EDITOR
            _sendAnalyticsClickEvent(screenName, labelName);
#else
            using (AndroidJavaClass cls = new AndroidJavaClass(PluginName)) {
                cls.CallStatic("sendAnalyticsClickEvent", screenName, labelName);
            }
#endif
        }
        #endregion
        #region ソーシャルリンク
        /// <summary>
        /// Passes message and url to the Java "share" method, which decides how they are presented.
        /// </summary>
        public static void Share(string message, string url)
        {
#if UNITY_IPHONE && !UNITY_EDITOR
            _share(message, url);
#else
            using (AndroidJavaClass cls = new AndroidJavaClass(PluginName)) {
                cls.CallStatic("share", message, url);
            }
#endif
        }

		/// <summary>
		/// Only forwards the request; whether the app quits is decided on the Java side.
		/// </summary>
		public static void ShowQuitDialog ()
		{
			using (AndroidJavaClass cls = new AndroidJavaClass(PluginName)) {
				cls.CallStatic ("showQuitDialog");
			}
		}


        public static void OpenSuperBoysSeriesPage()
        {
#if UNITY_IPHONE && !UNITY_EDITOR
            _openSuperBoysPage();
#else
            using (AndroidJavaClass cls = new AndroidJavaClass(PluginName)) {
                cls.CallStatic("openSuperBoysPage");
            }
#endif
        }
        public static void ShowReviewPage()
        {
#if UNITY_IPHONE && !UNITY_EDITOR
            _showReviewPage();
#else
            using (AndroidJavaClass cls = new AndroidJavaClass(PluginName)) {
                cls.CallStatic("showReviewPage");
            }
#endif
        }
        #endregion
        #region Adbrix

        /// <summary>
        /// Event names are forwarded unchanged, so they must match what the Java side expects.
        /// </summary>
        public static void SendAdbrixEvent(string eventName)
        {
#if UNITY_IPHONE && !UNITY_EDITOR
            _sendAdbrixEvent(eventName);
#else
            using (AndroidJavaClass cls = new AndroidJavaClass(PluginName)) {
                cls.CallStatic("sendAdbrixEvent", eventName);
            }
#endif
        }
        #endregion

    }
}
