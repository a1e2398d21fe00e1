// Stand-in for Unity's UI (Text, Button, Image) and for the Unity Ads service (a plain stand-in:
// ready once initialised, every ad shown answers Finished through its callback at once).
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        /// <summary>The Image on the button's object.</summary>
        public Image image => GetComponent<Image>() ?? gameObject.AddComponent<Image>();
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        internal static bool initialized;
        public static bool isSupported => true;
        public static void Initialize(string gameId) { initialized = true; Host.Events.Add("ad:init " + gameId); }
        public static bool IsReady() => initialized;
        public static void Show(string placementId, ShowOptions options)
        {
            Host.Events.Add("ad:" + placementId);
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
