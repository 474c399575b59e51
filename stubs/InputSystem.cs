// A stand-in for Unity's Input System (UnityEngine.InputSystem): just the devices and controls
// that WWFlyers reads. The host's part, a test or the example, connects a device by setting its
// current, and presses a button by setting its isPressed and wasPressedThisFrame for the frame.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.InputSystem.Controls;

namespace UnityEngine.InputSystem
{
    public class InputControl
    {
        public string name;
        public string displayName;
        readonly List<InputControl> children = new List<InputControl>();

        // A path such as "dpad/right" goes down one child per part; null where a part has no
        // child of that name or the control found is not a T.
        public T TryGetChildControl<T>(string path) where T : InputControl
        {
            InputControl c = this;
            foreach (var part in path.Split('/'))
            {
                c = c.children.Find(x => x.name == part);
                if (c == null)
                    return null;
            }
            return c as T;
        }

        internal T Add<T>(T c, string name) where T : InputControl
        {
            c.name = name;
            children.Add(c);
            return c;
        }

        internal ButtonControl Button(string name)
        {
            return Add(new ButtonControl(), name);
        }
    }

    public enum Key
    {
        Space, Tab, Escape,
        LeftShift, LeftCtrl,
        LeftArrow, RightArrow, UpArrow, DownArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
    }

    // A key control for each Key, named as the enum with a small first letter ("leftShift"),
    // shown under its printed name ("Left Shift").
    public class Keyboard : InputControl
    {
        public static Keyboard current { get; set; }
        public readonly List<KeyControl> allKeys = new List<KeyControl>();

        public Keyboard()
        {
            foreach (Key k in Enum.GetValues(typeof(Key)))
            {
                string n = k.ToString();
                var c = Add(new KeyControl { keyCode = k, displayName = Regex.Replace(n, "(?<=.)([A-Z])", " $1") }, char.ToLower(n[0]) + n.Substring(1));
                allKeys.Add(c);
            }
        }
    }

    public class Mouse : InputControl
    {
        public static Mouse current { get; set; }
        public readonly ButtonControl leftButton, rightButton, middleButton, forwardButton, backButton;

        public Mouse()
        {
            leftButton = Button("leftButton");
            rightButton = Button("rightButton");
            middleButton = Button("middleButton");
            forwardButton = Button("forwardButton");
            backButton = Button("backButton");
        }
    }

    public class Gamepad : InputControl
    {
        public static Gamepad current { get; set; }

        public Gamepad()
        {
            foreach (var n in new[] { "buttonSouth", "buttonEast", "buttonWest", "buttonNorth", "leftShoulder", "rightShoulder", "leftTrigger", "rightTrigger", "startButton", "selectButton", "rightStickButton" })
                Button(n);
            var dpad = Add(new InputControl(), "dpad");
            foreach (var n in new[] { "up", "down", "left", "right" })
                dpad.Button(n);
        }
    }

    // A generic joystick: a trigger and numbered buttons.
    public class Joystick : InputControl
    {
        public static Joystick current { get; set; }

        public Joystick()
        {
            Button("trigger");
            for (int i = 0; i < 13; i++)
                Button("button" + i);
        }
    }
}

namespace UnityEngine.InputSystem.Controls
{
    public class ButtonControl : InputControl
    {
        public bool isPressed;
        public bool wasPressedThisFrame;
    }

    public class KeyControl : ButtonControl
    {
        public Key keyCode;
    }
}
