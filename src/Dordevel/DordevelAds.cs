#if UNITY_ANDROID && !UNITY_EDITOR
#define ANDROID_DEVICE
#endif
using System;
using System.Collections.Generic;
using UnityEngine;
using Dordevel.IDChecker;
using IDCheckerInternalDordevel;

namespace Dordevel
{
    [RequireComponent(typeof(Dordevel))]
    public class DordevelAds : MonoBehaviour
    {
        public static event Action AdClosed = delegate() { };
        public static event Action AdLeftApplication = delegate() { };

        /// <summary>
        /// Событие которое срабатывает когда запрошенная кнопка загружена и готова к применению.
        /// </summary>
        public static event Action ButtonLoaded = delegate() { };

        [Tooltip("Реклама будет готова к показу без задержки, как только загрузится.")]
        public bool showOnStart;

        /// <summary>
        /// Текутая кнопка.
        /// </summary>
        public static WazzButton seeAlsoButton;

        public static DordevelAds instance
        {
            get
            {
                if (DordevelAds.m_Instance == null)
                {
                    return DordevelAds.m_Instance = FindObjectOfType<DordevelAds>();
                }

                return DordevelAds.m_Instance;
            }
        }

        void Start()
        {
            if (DordevelAds.instance != this)
            {
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(gameObject);

            gameObject.name = "UnityDordevelSDKPlugin";
            InitWazzSDK(showOnStart);
        }

        void InitWazzSDK(bool showOnStart)
        {
#if ANDROID_DEVICE
            AndroidJavaClass classPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            dordevelSDKObject = classPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            dordevelSDKObject.Call("LoadAd", showOnStart);
#endif
        }

        /// <summary>
        /// Обработчик сообщений от системных методов.
        /// </summary>
        /// <param name='message'>
        /// Сообщение.
        /// </param>
        public void MessageHandler(string message)
        {
            switch (message) 
            {
            case "ad_closed": //recive message on ad closed
                AdClosed();
                break;

            case "ad_left_application":
                AdLeftApplication();
                break;

            default: //message no handled
                Debug.LogError("Unhandled message : " + message);
                break;
            }
        }

        /// <summary>
        /// Метод который принимает ответ от Native Android SDK.
        /// </summary>
        /// <param name='buttonData'>
        /// Ответ от SDK, в данном случае JSON структура с данными кнопки.
        /// </param>
        public void ButtonReceiver(string buttonData)
        {
            Dictionary<string, object> json = Json.Deserialize(buttonData) as Dictionary<string, object>;
            if (json == null)
            {
                Debug.LogError("Error decode json");
                return;
            }

            WazzButton button = new WazzButton();
            object value = string.Empty;

            if (json.TryGetValue("text", out value))
            {
                button.Text = value as string;
            }
            else
            {
                Debug.LogError("ButtonText Parse Error");
                return;
            }

            if (json.TryGetValue("image", out value))
            {
                Texture2D tex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                var imageBytes = Convert.FromBase64String(value as string);
                if ((imageBytes != null) && !tex.LoadImage(imageBytes))
                   Debug.LogError("ButtonImage Load Error");
                button.Texture = tex;
            }
            else
            {
                Debug.LogError("ButtonImage Parse Error");
                return;
            }

            seeAlsoButton = button;
            ButtonLoaded();
        }

        public static void LoadButton()
        {
#if ANDROID_DEVICE
            if (dordevelSDKObject != null)
                dordevelSDKObject.Call("LoadButton");
#endif	
        }

        public static void RunButtonAction()
        {
#if ANDROID_DEVICE
            if (dordevelSDKObject != null)
                dordevelSDKObject.Call("RunButtonAction");
#endif
        }

        /// <summary>
        /// Показывает рекламу на устройстве.
        /// </summary>
        public static void ShowAd()
        {
#if ANDROID_DEVICE
            if (dordevelSDKObject != null)
                dordevelSDKObject.Call("ShowAd");
#endif	
        }

        public static bool isAdReady
        {
            get
            {
#if ANDROID_DEVICE
                if (dordevelSDKObject != null)
                    return dordevelSDKObject.Call<bool>("isAdReady");
#endif
                return false;
            }
        }

        public static void SendEvent(string p1)
        {
#if ANDROID_DEVICE
            if (dordevelSDKObject != null)
                dordevelSDKObject.Call("SendEvent", p1);
#endif
        }

        public static void SendEvent(string p1, string p2)
        {
#if ANDROID_DEVICE
            if (dordevelSDKObject != null)
                dordevelSDKObject.Call("SendEvent", p1, p2);
#endif
        }

        public static void SendEvent(string p1, string p2, string p3)
        {
#if ANDROID_DEVICE
            if (dordevelSDKObject != null)
                dordevelSDKObject.Call("SendEvent", p1, p2, p3);
#endif
        }

        public static void SendEvent(string p1, string p2, string p3, string p4)
        {
#if ANDROID_DEVICE
            if (dordevelSDKObject != null)
                dordevelSDKObject.Call("SendEvent", p1, p2, p3, p4);
#endif
        }

        public static void SendEvent(string p1, string p2, string p3, string p4, string p5)
        {
#if ANDROID_DEVICE
            if (dordevelSDKObject != null)
                dordevelSDKObject.Call("SendEvent", p1, p2, p3, p4, p5);
#endif
        }

        private static bool dummyAdShow = false;
        private static AndroidJavaObject dordevelSDKObject;
        private static DordevelAds m_Instance;
    }
}
