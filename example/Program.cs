// Plays Unity's part, which can't run here: it names a PlayerPrefs file in the working folder,
// launches the game's start, connects a keyboard, a mouse and a gamepad on a 1920x1080 desktop
// with the cursor locked as in flight, then makes the calls of the menu, the keymap page and
// the flight code from its arguments, and prints what they give.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using WWFlyers;

static class Program
{
    static int Main(string[] args)
    {
        PlayerPrefs.file = Path.GetFullPath("playerprefs.json");
        Display.main.systemWidth = 1920;
        Display.main.systemHeight = 1080;
        foreach (var m in typeof(Controls).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)))
                m.Invoke(null, null);
        Keyboard.current = new Keyboard();
        Mouse.current = new Mouse();
        Gamepad.current = new Gamepad();
        Cursor.lockState = CursorLockMode.Locked;

        for (int i = 0; i < args.Length; i++)
        {
            string a = args[i];
            Act act;
            if (a == "toggle")
                DisplayMode.Toggle();
            else if (a == "reset")
                Controls.ResetAll();
            else if (a == "bind" && i + 2 < args.Length && Enum.TryParse(args[i + 1], out act))
            {
                string spec = args[i + 2];
                if (spec.StartsWith("kb:") || spec.StartsWith("ms:"))
                    Controls.BindKey(act, spec);
                else
                    Controls.BindPad(act, spec);
                i += 2;
            }
            else
            {
                // Any other word is a control held down and pressed this frame.
                InputControl device = a.StartsWith("kb:") ? Keyboard.current : a.StartsWith("ms:") ? Mouse.current : Gamepad.current;
                var b = device.TryGetChildControl<ButtonControl>(device == Gamepad.current ? a : a.Substring(3));
                if (b == null)
                {
                    Console.Error.WriteLine("usage: [toggle] [bind ACT SPEC] [reset] [kb:KEY | ms:BUTTON | PADBUTTON]...; no such act or control: " + a);
                    return 2;
                }
                b.isPressed = b.wasPressedThisFrame = true;
            }
        }

        Console.WriteLine(DisplayMode.Label() + "  " + Screen.width + "x" + Screen.height + " " + Screen.fullScreenMode);
        foreach (var g in Controls.Groups)
        {
            Console.WriteLine(g);
            foreach (var d in Controls.All.Where(x => x.group == g))
                Console.WriteLine("{0} {1,-26}{2,-16}{3}", Controls.Pressed(d.id) ? "*" : " ", d.label, Controls.KeyLabel(d), Controls.PadLabel(d));
        }
        Console.WriteLine("CaptureKey: " + (Controls.CaptureKey() ?? "none"));
        return 0;
    }
}
