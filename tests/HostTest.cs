using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using Xunit;

// Controls, DisplayMode and the engine's stand-in keep static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WWFlyers.Tests
{
    // Plays the host's part: each test starts from the default bindings and no stored display
    // choice, as a player on a 1920x1080 desktop with a keyboard, a mouse, no pad and a free cursor.
    public abstract class HostTest
    {
        protected readonly Keyboard kb = new Keyboard();
        protected readonly Mouse mouse = new Mouse();

        protected HostTest()
        {
            Controls.ResetAll();
            PlayerPrefs.DeleteKey("ww_windowed");
            Application.isEditor = Application.isBatchMode = false;
            Display.main.systemWidth = 1920;
            Display.main.systemHeight = 1080;
            Screen.SetResolution(0, 0, FullScreenMode.Windowed);
            Keyboard.current = kb;
            Mouse.current = mouse;
            Gamepad.current = null;
            Joystick.current = null;
            Cursor.lockState = CursorLockMode.None;
            PadInput.Listening = false;
        }

        // Holds a button down, pressed this frame unless said otherwise.
        protected static void Down(InputControl device, string name, bool thisFrame = true)
        {
            var b = device.TryGetChildControl<ButtonControl>(name);
            b.isPressed = true;
            b.wasPressedThisFrame = thisFrame;
        }
    }
}
