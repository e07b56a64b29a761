// Stand-in for Unity's static services: time, input, screen, application, resources and scene loading.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => 1.0f / Engine.FRAME_RATE;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        // what the host set for that axis
        public static float GetAxis(string axisName) => Engine.axes.TryGetValue(axisName, out float _value) ? _value : 0;
    }

    public static class Screen
    {
        public static bool autorotateToLandscapeLeft, autorotateToLandscapeRight, autorotateToPortrait, autorotateToPortraitUpsideDown;
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
        public static void Quit() { Engine.isQuit = true; }
    }

    // loads from the Resources folder that the build copies beside its output
    public static class Resources
    {
        public static object Load(string path, Type systemTypeInstance)
        {
            string _dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            string _name = Path.GetFileName(path);
            string _file = Directory.Exists(_dir) ? Directory.GetFiles(_dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == _name) : null;
            if (_file == null) return null;
            if (systemTypeInstance == typeof(Sprite)) return new Sprite { name = _name };
            // a WAV's length: its data over its byte rate
            byte[] _bytes = File.ReadAllBytes(_file);
            return new AudioClip { name = _name, length = _bytes.Length > 44 ? (_bytes.Length - 44f) / BitConverter.ToInt32(_bytes, 28) : 0 };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // the scene changes at the end of the frame
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}
