// Stand-in for Unity's runtime settings (not the engine): they keep the values the game sets.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string version = "1.0";
        public static string dataPath = "";
        public static int targetFrameRate = -1;
    }

    public static class QualitySettings { public static int vSyncCount = 1; }

    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static FullScreenMode fullScreenMode { get; private set; }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreenMode = fullscreenMode;
        }
    }

    public static class Time
    {
        /// <summary>Counted by the player, one a frame.</summary>
        public static int frameCount;
    }

    public static class Random
    {
        static System.Random rnd = new System.Random();

        public static void InitState(int seed) { rnd = new System.Random(seed); }

        // max is exclusive, as Unity's integer Range
        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive <= minInclusive) { return minInclusive; }
            return rnd.Next(minInclusive, maxExclusive);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // Stand-in: the namespace that CFieldKanri names; the game calls none of its members.
    public static class SceneManager { }
}
