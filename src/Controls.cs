using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

namespace WWFlyers
{
    // The controls of the game. Everything that reads input asks here, and the
    // keymap page changes what is asked. The defaults live in this file and
    // nothing is written until the player rebinds something, so a saved choice
    // always wins over a default.
    //
    // Keys are spelled the way Unity's input system names its controls, "kb:a",
    // and so is a mouse button, "ms:leftButton". Pad buttons are plain control
    // names and are looked up through PadInput.
    public static class Controls
    {
        // One row of the keymap page.
        public class Def
        {
            public Act id;
            public string group;
            public string label;
            public string[] keys;
            public string[] pad;
            /// <summary>
            /// Only the keyboard side can be marked fixed here, since D never sets noPad; a fixed
            /// row still reads its pad buttons.
            /// </summary>
            public bool noKey;             //set when the device is fixed and not rebindable
            public bool noPad;             //and the same on the pad
        }

        public static readonly string[] Groups = { "FLYING", "CANNON", "GENERAL" };
        /// <summary>
        /// Order here is the order rows appear on the keymap page. Two acts may share a key across
        /// groups, such as Climb and Aim down on S, because only one group is read at a time.
        /// </summary>
        public static readonly Def[] All = {
            D(Act.Climb, "FLYING", "Climb", S("kb:s", "kb:downArrow"), null),
            D(Act.Dive, "FLYING", "Dive", S("kb:w", "kb:upArrow"), null),
            D(Act.TurnLeft, "FLYING", "Turn left", S("kb:a", "kb:leftArrow"), null),
            D(Act.TurnRight, "FLYING", "Turn right", S("kb:d", "kb:rightArrow"), null),
            D(Act.RudderLeft, "FLYING", "Rudder left", S("kb:q"), S("leftShoulder")),
            D(Act.RudderRight, "FLYING", "Rudder right", S("kb:e"), S("rightShoulder")),
            D(Act.ThrottleUp, "FLYING", "Throttle up", S("kb:leftShift"), null),
            D(Act.ThrottleDown, "FLYING", "Throttle down", S("kb:leftCtrl"), null),
            D(Act.PlaneFire, "FLYING", "Fire the guns", S("ms:leftButton", "kb:space"), S("rightTrigger", "trigger", "buttonWest", "button0")),
            D(Act.Bomb, "FLYING", "Drop a bomb", S("ms:rightButton", "kb:b"), S("buttonSouth", "leftTrigger", "button2", "buttonEast", "button1")),
            D(Act.Camera, "FLYING", "Change camera", S("kb:z", "kb:c"), S("buttonNorth")),
            D(Act.GunLeft, "CANNON", "Aim left", S("kb:a", "kb:leftArrow"), null),
            D(Act.GunRight, "CANNON", "Aim right", S("kb:d", "kb:rightArrow"), null),
            D(Act.GunUp, "CANNON", "Aim up", S("kb:w", "kb:upArrow"), null),
            D(Act.GunDown, "CANNON", "Aim down", S("kb:s", "kb:downArrow"), null),
            D(Act.CannonFire, "CANNON", "Fire the cannon", S("ms:leftButton", "kb:space"), S("rightTrigger", "buttonSouth", "trigger")),
            D(Act.Binoculars, "CANNON", "Raise / lower binoculars", S("kb:v"), S("buttonNorth", "buttonWest", "button3")),
            D(Act.Back, "CANNON", "Back / leave binoculars", S("ms:rightButton", "kb:c"), S("buttonEast", "button4")),
            D(Act.ZoomIn, "CANNON", "Zoom in", S("kb:x"), S("rightShoulder")),
            D(Act.ZoomOut, "CANNON", "Zoom out", S("kb:z"), S("leftShoulder")),
            D(Act.TrimLonger, "CANNON", "Binoculars: longer shot", S("kb:e"), S("dpad/right")),
            D(Act.TrimShorter, "CANNON", "Binoculars: shorter shot", S("kb:q"), S("dpad/left")),
            D(Act.TrimReset, "CANNON", "Binoculars: reset shot", S("kb:r"), S("rightStickButton")),
            D(Act.FineAim, "CANNON", "Fine aim (hold)", S("kb:leftShift"), null),
            D(Act.Confirm, "GENERAL", "Select in menus", null, S("buttonEast", "button2"), true),
            D(Act.Menu, "GENERAL", "Open the menu", null, S("startButton", "selectButton", "button10", "button9", "button8", "button12"), true),
            D(Act.Scoreboard, "GENERAL", "Scoreboard (hold)", S("kb:tab"), null),
            D(Act.Chat, "GENERAL", "Chat", S("kb:y"), null),
            D(Act.Help, "GENERAL", "Help card", S("kb:h"), null),
            D(Act.TeamOrder, "GENERAL", "Team orders for the bots", S("kb:t"), null),
        };
        /// <summary>
        /// Built once from All; if an act appeared twice, the later row would win and the earlier
        /// would be unreachable through Get.
        /// </summary>
        static readonly Dictionary<Act, Def> byId = Build();

        static Dictionary<Act, Def> Build()
        {
            var d = new Dictionary<Act, Def>();
            foreach (var x in All)
                d[x.id] = x;
            return d;
        }

        public static Def Get(Act a)
        {
            // Throws for an act with no row in All.
            return byId[a];
        }

        // Saved bindings are read every frame, so they are cached instead of
        // asking PlayerPrefs each time. Writing a binding updates the cache, so a
        // change is seen straight away.
        static readonly Dictionary<string, string> cache = new Dictionary<string, string>();

        static string Saved(string key)
        {
            string v;
            // An empty string stands for "not rebound", so a missing pref is cached as empty and
            // PlayerPrefs is asked only once per key.
            if (!cache.TryGetValue(key, out v)) { v = PlayerPrefs.GetString(key, ""); cache[key] = v; }
            return v;
        }

        static string KeyId(Act a, bool pad)
        {
            // Saved under the enum name, so renaming an act loses the player's binding for it.
            return (pad ? "ww_p_" : "ww_k_") + a.ToString();
        }

        public static string SavedKey(Act a)
        {
            return Saved(KeyId(a, false));
        }

        public static string SavedPad(Act a)
        {
            return Saved(KeyId(a, true));
        }

        public static void BindKey(Act a, string spec)
        {
            Set(KeyId(a, false), spec);
        }

        public static void BindPad(Act a, string name)
        {
            Set(KeyId(a, true), name);
        }

        static void Set(string key, string v)
        {
            // Saved straight to disk so a rebinding survives a crash; the cache is written last,
            // so a read after Set always sees the new value.
            PlayerPrefs.SetString(key, v);
            PlayerPrefs.Save();
            cache[key] = v;
        }

        // Puts every binding back to its default by removing the saved ones.
        public static void ResetAll()
        {
            foreach (var d in All)
            {
                PlayerPrefs.DeleteKey(KeyId(d.id, false));
                PlayerPrefs.DeleteKey(KeyId(d.id, true));
            }
            PlayerPrefs.Save();
            // Cleared rather than filled with empties, so the next read goes back to PlayerPrefs,
            // which now has nothing.
            cache.Clear();
        }

        static IEnumerable<string> KeySpecs(Def d)
        {
            string s = Saved(KeyId(d.id, false));
            // A saved binding replaces every default for the act, so rebinding Climb to one key
            // drops both S and the down arrow.
            if (s.Length > 0)
                return new[] { s };
            return d.keys;
        }

        static IEnumerable<string> PadSpecs(Def d)
        {
            string s = Saved(KeyId(d.id, true));
            if (s.Length > 0)
                return new[] { s };
            return d.pad;
        }

        // Pressed this frame or held down: keyboard/mouse OR pad. Nothing is
        // reported while a new pad button is being chosen.
        public static bool Pressed(Act a)
        {
            return Query(a, true);
        }

        public static bool Held(Act a)
        {
            return Query(a, false);
        }

        public static float Axis(Act negative, Act positive)
        {
            // Both held gives 0 and neither gives 0; the result is always -1, 0 or 1.
            return (Held(positive) ? 1f : 0f) - (Held(negative) ? 1f : 0f);
        }

        static bool Query(Act a, bool pressed)
        {
            // Stops a button pressed to choose a new binding from also firing its old action that
            // frame.
            if (PadInput.Listening)
                return false;
            var d = byId[a];
            foreach (var k in KeySpecs(d))
            {
                var b = KeyControl(k);
                // A spec naming a control the device lacks yields null and is skipped, so unknown
                // pad names in a default list cost nothing.
                if (b != null && (pressed ? b.wasPressedThisFrame : b.isPressed))
                    return true;
            }
            foreach (var p in PadSpecs(d))
            {
                var b = PadInput.Ctl(p);
                if (b != null && (pressed ? b.wasPressedThisFrame : b.isPressed))
                    return true;
            }
            return false;
        }

        // The keyboard and the mouse read the Input System, and the mouse only
        // while the cursor is locked to the screen.
        static ButtonControl KeyControl(string spec)
        {
            if (spec.StartsWith("kb:"))
            {
                var k = Keyboard.current;
                return k == null ? null : k.TryGetChildControl<ButtonControl>(spec.Substring(3));
            }
            if (spec.StartsWith("ms:"))
            {
                var m = Mouse.current;
                // While the cursor is free, clicks go to menus and are not read as fire or bomb.
                return m == null || Cursor.lockState != CursorLockMode.Locked ? null : m.TryGetChildControl<ButtonControl>(spec.Substring(3));
            }
            return null;
        }

        public static string KeyLabel(Def d)
        {
            // Fixed rows have no keys, so their label is written here instead of coming from a
            // spec.
            if (d.noKey)
                return d.id == Act.Menu ? "ESC" : "ENTER";
            string s = SavedKey(d.id);
            if (s.Length <= 0)
                return d.keys.Length == 0 ? "-" : Pretty(d.keys[0]) + (d.keys.Length > 1 ? " +" + (d.keys.Length - 1) : "");
            return Pretty(s);
        }

        public static string PadLabel(Def d)
        {
            string s = SavedPad(d.id);
            if (s.Length <= 0)
                return d.pad.Length == 0 ? "-" : d.pad[0].ToUpper() + (d.pad.Length > 1 ? " +" + (d.pad.Length - 1) : "");
            return s.ToUpper();
        }

        static string Pretty(string spec)
        {
            // Assumes a three-character prefix such as "kb:"; a spec shorter than that throws
            // here.
            string n = spec.Substring(3);
            if (spec.StartsWith("ms:"))
                return "MOUSE " + n.Replace("Button", "").ToUpper();
            // The layout's display name follows the keyboard layout, so the label matches the
            // printed key; with no keyboard the raw control name is used.
            var c = Keyboard.current != null ? Keyboard.current.TryGetChildControl<ButtonControl>(n) : null;
            return (c != null ? c.displayName : n).ToUpper();
        }

        // The first keyboard key or mouse button that goes down this frame, for
        // the rebinding page. Escape is left out, since that page reads it as
        // cancel.
        public static string CaptureKey()
        {
            var kb = Keyboard.current;
            if (kb != null)
            {
                foreach (var k in kb.allKeys)
                    if (k.wasPressedThisFrame && k.keyCode != Key.Escape)
                        return "kb:" + k.name;
            }
            var ms = Mouse.current;
            if (ms != null)
            {
                if (ms.leftButton.wasPressedThisFrame) return "ms:leftButton";
                if (ms.rightButton.wasPressedThisFrame) return "ms:rightButton";
                if (ms.middleButton.wasPressedThisFrame) return "ms:middleButton";
                if (ms.forwardButton.wasPressedThisFrame) return "ms:forwardButton";
                if (ms.backButton.wasPressedThisFrame) return "ms:backButton";
            }
            return null;
        }

        static Def D(Act id, string group, string label, string[] keys, string[] pad, bool noKey = false)
        {
            // Null lists become empty arrays, so the readers above never need a null check.
            return new Def { id = id, group = group, label = label, keys = keys ?? new string[0], pad = pad ?? new string[0], noKey = noKey };
        }

        static string[] S(params string[] s)
        {
            return s;
        }
    }
}
