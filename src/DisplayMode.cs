/*
 * Keeps the windowed-or-fullscreen choice in PlayerPrefs and applies it to the screen at launch
 * and on every toggle. Toggle saves the flipped flag before calling Apply, which reads it back.
 */
using UnityEngine;

namespace WWFlyers
{
    // Fullscreen or a window; the choice lasts between runs.
    public static class DisplayMode
    {
        public static bool Windowed
        {
            // With no saved value this reads 0, so a first run starts fullscreen.
            get { return PlayerPrefs.GetInt("ww_windowed", 0) == 1; }
            private set
            {
                PlayerPrefs.SetInt("ww_windowed", value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        // Unity calls this at launch, so the stored choice is applied before the first scene.
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void Apply()
        {
            // Resolution is left alone in the editor and in batch mode.
            if (Application.isEditor == false && Application.isBatchMode == false)
            {
                if (Windowed)
                {
                    // The window is at most 1600x900 but leaves a margin: a 1366x768 desktop gives
                    // 1286x648.
                    int w = Mathf.Min(1600, Display.main.systemWidth - 80);
                    int h = Mathf.Min(900, Display.main.systemHeight - 120);
                    Screen.SetResolution(w, h, FullScreenMode.Windowed);
                }
                else
                {
                    Screen.SetResolution(Display.main.systemWidth, Display.main.systemHeight, FullScreenMode.FullScreenWindow);
                }
            }
        }

        public static void Toggle()
        {
            Windowed = !Windowed;
            Apply();
        }

        public static string Label()
        {
            return "DISPLAY: " + (Windowed ? "WINDOWED" : "FULLSCREEN");
        }
    }
}
