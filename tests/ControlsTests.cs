/*
 * Checks how Controls reads held and pressed buttons, how bindings saved in PlayerPrefs replace
 * and bring back the defaults, and what the keymap page shows and captures. Each test starts from
 * the state HostTest's constructor sets, so a pad, a joystick or a locked cursor exists only where
 * a test makes one. Down sets a button's flags directly, as the player's input would for one
 * frame.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;
using Xunit;

namespace WWFlyers.Tests
{
    public class ControlsTests : HostTest
    {
        [Fact]
        public void Keys_answer_Pressed_Held_and_Axis()
        {
            // The right arrow is held but not pressed this frame, so Held is true and Pressed
            // false, and Axis gives +1 with only its second act held.
            Down(kb, "rightArrow", thisFrame: false);
            Assert.True(Controls.Held(Act.TurnRight));
            Assert.False(Controls.Pressed(Act.TurnRight));
            Assert.Equal(1f, Controls.Axis(Act.TurnLeft, Act.TurnRight));
            // With both sides held, the test expects the axis to cancel to 0.
            Down(kb, "a");
            Assert.True(Controls.Pressed(Act.TurnLeft));
            Assert.Equal(0f, Controls.Axis(Act.TurnLeft, Act.TurnRight));
        }

        [Fact]
        public void The_mouse_is_read_only_while_the_cursor_is_locked()
        {
            // HostTest leaves the cursor free, so the held left button is ignored until the lock
            // is set; the button's flags stay set across the change.
            Down(mouse, "leftButton");
            Assert.False(Controls.Pressed(Act.PlaneFire));
            Cursor.lockState = CursorLockMode.Locked;
            Assert.True(Controls.Pressed(Act.PlaneFire));
        }

        [Fact]
        public void Pad_buttons_come_from_the_gamepad_or_else_the_joystick()
        {
            // No pad or joystick is connected yet, so Bomb reports nothing.
            Assert.False(Controls.Held(Act.Bomb));
            var joystick = Joystick.current = new Joystick();
            Down(joystick, "trigger");
            Assert.True(Controls.Pressed(Act.PlaneFire));
            // The gamepad has no "trigger", so the joystick still answers for it.
            var pad = Gamepad.current = new Gamepad();
            // PadInput.Ctl falls back to Joystick.current whenever the gamepad has no button of
            // the asked name.
            Assert.True(Controls.Pressed(Act.PlaneFire));
            // The path goes through the gamepad's dpad child to its right button.
            Down(pad, "dpad/right");
            Assert.True(Controls.Held(Act.TrimLonger));
        }

        [Fact]
        public void Nothing_is_reported_while_a_pad_button_is_being_chosen()
        {
            Down(kb, "d");
            Down(Gamepad.current = new Gamepad(), "buttonSouth");
            // Listening is set after the buttons are down, and every query, the axis included,
            // must then report nothing.
            PadInput.Listening = true;
            Assert.False(Controls.Pressed(Act.TurnRight));
            Assert.False(Controls.Held(Act.Bomb));
            Assert.Equal(0f, Controls.Axis(Act.TurnLeft, Act.TurnRight));
        }

        [Fact]
        public void A_binding_replaces_every_default_until_it_is_emptied()
        {
            Controls.BindKey(Act.Climb, "kb:x");
            Controls.BindPad(Act.Bomb, "dpad/up");
            Assert.Equal("kb:x", Controls.SavedKey(Act.Climb));
            Assert.Equal("dpad/up", Controls.SavedPad(Act.Bomb));
            // The key binding is saved under "ww_k_" followed by the act's name.
            Assert.Equal("kb:x", PlayerPrefs.GetString("ww_k_Climb", ""));
            Down(kb, "s");
            var pad = Gamepad.current = new Gamepad();
            Down(pad, "buttonSouth");
            // S and buttonSouth are held but no longer count, since the new bindings replace those
            // defaults.
            Assert.False(Controls.Held(Act.Climb));
            Assert.False(Controls.Held(Act.Bomb));
            Down(kb, "x");
            Down(pad, "dpad/up");
            Assert.True(Controls.Held(Act.Climb));
            Assert.True(Controls.Held(Act.Bomb));
            // An empty binding brings the defaults back; S is still held from earlier, so Climb is
            // held again.
            Controls.BindKey(Act.Climb, "");
            Assert.True(Controls.Held(Act.Climb));
        }

        [Fact]
        public void ResetAll_brings_every_default_back()
        {
            Controls.BindKey(Act.Climb, "kb:x");
            Controls.BindPad(Act.Bomb, "dpad/up");
            // After ResetAll both saved bindings read back as "", and the default S works again.
            Controls.ResetAll();
            Assert.Equal("", Controls.SavedKey(Act.Climb));
            Assert.Equal("", Controls.SavedPad(Act.Bomb));
            Down(kb, "s");
            Assert.True(Controls.Held(Act.Climb));
        }

        [Fact]
        public void The_keymap_page_labels_each_row()
        {
            // The groups come in this order, which Program also follows when it lists the rows.
            Assert.Equal(new[] { "FLYING", "CANNON", "GENERAL" }, Controls.Groups);
            Assert.Equal("Climb", Controls.Get(Act.Climb).label);
            Assert.Equal("S +1", Controls.KeyLabel(Controls.Get(Act.Climb)));
            Assert.Equal("MOUSE LEFT +1", Controls.KeyLabel(Controls.Get(Act.PlaneFire)));
            Assert.Equal("ESC", Controls.KeyLabel(Controls.Get(Act.Menu)));
            Assert.Equal("ENTER", Controls.KeyLabel(Controls.Get(Act.Confirm)));
            Assert.Equal("-", Controls.PadLabel(Controls.Get(Act.Climb)));
            Assert.Equal("BUTTONSOUTH +4", Controls.PadLabel(Controls.Get(Act.Bomb)));
            // Once bound, only the bound control is shown: the key's display name or the pad path,
            // in capitals.
            Controls.BindKey(Act.Climb, "kb:leftCtrl");
            Controls.BindPad(Act.Climb, "dpad/up");
            Assert.Equal("LEFT CTRL", Controls.KeyLabel(Controls.Get(Act.Climb)));
            Assert.Equal("DPAD/UP", Controls.PadLabel(Controls.Get(Act.Climb)));
            // With no keyboard the control's own name is shown.
            Keyboard.current = null;
            Assert.Equal("LEFTCTRL", Controls.KeyLabel(Controls.Get(Act.Climb)));
        }

        [Fact]
        public void Every_act_has_one_row_in_its_order_and_a_listed_group()
        {
            // Rows follow the enum's order one for one, and no row may name a group missing from
            // Groups.
            Assert.Equal(Enum.GetValues(typeof(Act)).Cast<Act>(), Controls.All.Select(d => d.id));
            Assert.All(Controls.All, d => Assert.Contains(d.group, Controls.Groups));
        }

        [Fact]
        public void CaptureKey_gives_the_first_key_or_mouse_button_down_but_never_escape()
        {
            Assert.Null(Controls.CaptureKey());
            Down(kb, "escape");
            // Escape alone gives null, as if nothing were down.
            Assert.Null(Controls.CaptureKey());
            Down(mouse, "middleButton");
            Assert.Equal("ms:middleButton", Controls.CaptureKey());
            Down(kb, "v");
            // The middle button is still down, so the answer kb:v shows keys are checked before
            // mouse buttons.
            Assert.Equal("kb:v", Controls.CaptureKey());
        }
    }
}
