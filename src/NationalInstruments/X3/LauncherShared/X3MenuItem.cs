using System;
using System.Collections.Generic;

namespace NationalInstruments.X3.LauncherShared
{
    /// <summary>
    /// A menu entry as the hosted application describes it; MenuItems holds its children and is
    /// null for a leaf.
    /// </summary>
    public class X3MenuItem
    {
        public String Title { get; set; }
        public String Tag { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsHidden { get; set; }
        public bool IsChecked { get; set; }
        public bool IsMacOnly { get; set; }
        public X3ShortcutKey WindowsShortcut { get; set; }
        public String LanguageOverrideString { get; set; }
        public List<X3MenuItem> MenuItems { get; set; }
    }
}
