/*
 * Checks that DisplayMode switches between fullscreen at the desktop's size and a smaller window,
 * stores the choice under ww_windowed, leaves the resolution alone in the editor or batch mode,
 * and applies a stored choice at launch. HostTest resets the desktop to 1920x1080 and the screen
 * to 0x0 before each test.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace WWFlyers.Tests
{
    public class DisplayModeTests : HostTest
    {
        [Fact]
        public void Toggle_stores_the_choice_and_sets_a_window_or_fullscreen()
        {
            Assert.Equal("DISPLAY: FULLSCREEN", DisplayMode.Label());
            DisplayMode.Toggle();
            // The first toggle stores 1 and opens a 1600x900 window; the second goes back to
            // fullscreen at the desktop's own 1920x1080.
            Assert.Equal(1, PlayerPrefs.GetInt("ww_windowed", 0));
            Assert.Equal((1600, 900, FullScreenMode.Windowed), (Screen.width, Screen.height, Screen.fullScreenMode));
            Assert.Equal("DISPLAY: WINDOWED", DisplayMode.Label());
            DisplayMode.Toggle();
            Assert.Equal((1920, 1080, FullScreenMode.FullScreenWindow), (Screen.width, Screen.height, Screen.fullScreenMode));
            Assert.Equal("DISPLAY: FULLSCREEN", DisplayMode.Label());
        }

        [Fact]
        public void The_window_keeps_its_margins_on_a_small_desktop()
        {
            Display.main.systemWidth = 1366;
            Display.main.systemHeight = 768;
            DisplayMode.Toggle();
            // On 1366x768 the expected window is 1286x648, 80 and 120 pixels short of the desktop.
            Assert.Equal((1286, 648), (Screen.width, Screen.height));
        }

        [Theory]
        [InlineData(true, false)]
        [InlineData(false, true)]
        public void In_the_editor_or_batch_mode_the_choice_is_stored_and_the_resolution_left_alone(bool editor, bool batch)
        {
            Application.isEditor = editor;
            Application.isBatchMode = batch;
            DisplayMode.Toggle();
            Assert.True(DisplayMode.Windowed);
            // Width stays at the 0 that HostTest set, so no resolution was applied.
            Assert.Equal(0, Screen.width);
        }

        [Fact]
        public void The_start_applies_a_stored_windowed_choice()
        {
            // The choice is stored in the editor, where the screen is left alone, so only the
            // launch methods can produce the window checked below.
            Application.isEditor = true;
            DisplayMode.Toggle();
            Application.isEditor = false;
            // As Unity does at launch: every method of the game that carries the attribute.
            foreach (var m in typeof(DisplayMode).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                    m.Invoke(null, null);
            Assert.Equal((1600, 900, FullScreenMode.Windowed), (Screen.width, Screen.height, Screen.fullScreenMode));
        }
    }
}
