/*
 * Describes a keyboard shortcut as a key plus a set of modifier flags, in types of its own rather
 * than WPF's.
 */
using System;

namespace NationalInstruments.X3.LauncherShared
{
    /// <summary>
    /// A keyboard shortcut as the hosted application describes it, independent of WPF.
    /// </summary>
    public class X3ShortcutKey
    {
        public Key Key { get; set; }
        public ModifierKeys Modifiers { get; set; }
    }

    /// <summary>
    /// Members take positional values from zero, so None is 0 and inserting a member renumbers
    /// every later one.
    /// </summary>
    public enum Key
    {
        None,
        Return,
        Escape,
        Space,
        PageUp,
        PageDown,
        Home,
        Left,
        Up,
        Right,
        Down,
        PrintScreen,
        Delete,
        Zero,
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight,
        Nine,
        A,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z,
        F1,
        F2,
        F3,
        F4,
        F5,
        F6,
        F7,
        F8,
        F9,
        F10,
        F11,
        F12,
        Slash
    }

    /// <summary>
    /// Modifiers combine by bitwise OR, so Control plus Shift is 2 | 4 = 6, and None (0) means no
    /// modifier.
    /// </summary>
    [Flags]
    public enum ModifierKeys
    {
        None = 0,
        Alt = 1,
        Control = 2,
        Shift = 4,
        Windows = 8
    }
}
