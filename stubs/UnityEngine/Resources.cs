// Stand-in for Unity's Resources and audio (not the engine, no mixer): text assets are read from
// the Resources folder beside the program, prefabs are those the player registered, and sprites
// and clips are blank placeholders named by their path, since no art or sound ships.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object { public string text = ""; }

    public class AudioClip : Object { }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Stand-in only: the player hands in a prefab; it leaves the scene.</summary>
        public static void AddPrefab(string path, GameObject prefab)
        {
            GameObject.scene.Remove(prefab);
            prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            if (prefabs.TryGetValue(path, out GameObject go)) { return go; }
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) { return null; }
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
            {
                return new TextAsset { name = path, text = File.ReadAllText(f) };
            }
            return null;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(Sprite)) { return new Sprite { name = path }; }
            if (systemTypeInstance == typeof(AudioClip)) { return new AudioClip { name = path }; }
            return Load(path);
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot) { }
    }
}
