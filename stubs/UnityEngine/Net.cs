// A plain stand-in for the Unity engine, not Unity itself: WWW requests over HTTP (GAME_SERVER_URL
// replaces the scheme and host of every address), scene loading, and Android's Java bridge on a
// stand-in device whose installed packages the host sets.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) { fields.Add(new KeyValuePair<string, string>(name, value)); }
        public void AddField(string name, int value) { AddField(name, value.ToString()); }
    }

    /// The request goes out when the WWW is made and is complete by the next frame.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public static string BaseUrl = Environment.GetEnvironmentVariable("GAME_SERVER_URL");

        public string url, text = "", error;
        public byte[] bytes = new byte[0];
        public bool isDone;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            if (string.IsNullOrEmpty(BaseUrl)) { error = "no server (GAME_SERVER_URL is not set)"; isDone = true; return; }
            Uri uri = new Uri(url);
            string target = BaseUrl.TrimEnd('/') + uri.PathAndQuery;
            try
            {
                // Both requests block on Result, so the response is read and isDone set before the
                // constructor returns; Unity's WWW returns at once and completes over later
                // frames.
                HttpResponseMessage response = form == null ? client.GetAsync(target).Result
                    : client.PostAsync(target, new FormUrlEncodedContent(form.fields)).Result;
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                text = System.Text.Encoding.UTF8.GetString(bytes);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
            isDone = true;
        }

        public int bytesDownloaded { get { return bytes.Length; } }
        public float progress { get { return isDone ? 1 : 0; } }

        /// A texture of the PNG's size (its IHDR), 2x2 for anything else.
        public Texture2D texture
        {
            get
            {
                bool png = bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                return png ? new Texture2D(BigEndian(16), BigEndian(20)) : new Texture2D(2, 2);
            }
        }
        int BigEndian(int at) { return bytes[at] << 24 | bytes[at + 1] << 16 | bytes[at + 2] << 8 | bytes[at + 3]; }
        public void Dispose() { }
    }

    /// While allowSceneActivation is false, progress holds at 0.9; once allowed, the scene loads at
    /// the end of the frame.
    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        public float progress;
        public bool isDone, allowSceneActivation = true;
    }

    /// The stand-in device: the packages it has, and the activities started on it.
    public static class AndroidDevice
    {
        public static readonly HashSet<string> Installed = new HashSet<string>();
        public static readonly List<string> Activities = new List<string>();
    }

    /// Android's Java bridge, with only the classes and calls the game makes.
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        /// <summary>
        /// The arguments are ignored here, where Unity passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string method, params object[] args)
        {
            if (method == "startActivity" && args.Length > 0 && args[0] is AndroidJavaObject intent)
            {
                string line = intent.Get("action") + " " + intent.Get("data") + " " + intent.Get("package");
                AndroidDevice.Activities.Add(line);
                Engine.Print("start activity: " + line);
            }
        }

        /// <summary>
        /// Only the method names in the switch get an answer; any other makes no Java call and
        /// leaves result null, unlike Unity, which invokes the named Java method.
        /// </summary>
        public T Call<T>(string method, params object[] args)
        {
            object result = null;
            switch (method)
            {
                case "getPackageManager": result = new AndroidJavaObject("android.content.pm.PackageManager"); break;
                case "getLaunchIntentForPackage":
                    if (AndroidDevice.Installed.Contains(args[0] + "")) result = new AndroidJavaObject("android.content.Intent").With("package", args[0] + "");
                    break;
                case "setAction": result = With("action", args[0] + ""); break;
                case "setData": result = With("data", (args[0] as AndroidJavaObject)?.Get("uri")); break;
                case "setPackage": result = With("package", args[0] + ""); break;
                case "toString": result = Get("uri"); break;
            }
            return (T)result;
        }

        public T GetStatic<T>(string field)
        {
            object result = null;
            if (className == "com.unity3d.player.UnityPlayer" && field == "currentActivity") result = new AndroidJavaObject("android.app.Activity");
            if (className == "android.content.Intent" && field == "ACTION_VIEW") result = "android.intent.action.VIEW";
            return (T)result;
        }

        public T CallStatic<T>(string method, params object[] args)
        {
            object result = null;
            if (className == "android.net.Uri" && method == "parse") result = new AndroidJavaObject("android.net.Uri").With("uri", args[0] + "");
            return (T)result;
        }

        AndroidJavaObject With(string key, string value) { fields[key] = value; return this; }
        string Get(string key) { return fields.TryGetValue(key, out string v) ? v : ""; }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation { scene = sceneName, progress = 0.9f };
            Engine.pendingLoad = op;
            return op;
        }
        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }
    }
}
