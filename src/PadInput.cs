using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;

namespace WWFlyers
{
    // The pad side of the controls: a gamepad, or a generic joystick for pads that Unity does not
    // know as gamepads.
    public static class PadInput
    {
        // Set by the keymap page while it waits for the player to choose a new pad button.
        public static bool Listening;

        // The button of that name or path ("buttonSouth", "dpad/right", "button0") on the
        // connected pad, or null where there is no pad or it has no such button.
        public static ButtonControl Ctl(string name)
        {
            var g = Gamepad.current;
            var b = g == null ? null : g.TryGetChildControl<ButtonControl>(name);
            var j = Joystick.current;
            if (b == null && j != null)
                b = j.TryGetChildControl<ButtonControl>(name);
            return b;
        }
    }
}
