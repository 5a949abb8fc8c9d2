// Stand-in for the hosted application, the program whose UI the launcher shows, which gives the
// launcher its menus and acts on their clicks. That program is not part of this project: this
// plain stand-in loads one small menu and flips its checkable item when that item is clicked.
using System;
using System.Collections.Generic;
using NationalInstruments.X3.Launcher;
using NationalInstruments.X3.LauncherShared;

namespace Stubs
{
    public class HostedApplication
    {
        private const String CheckableTag = "File.Checkable";
        private MenuAdapter _menuAdapter;
        private bool _isChecked;

        public HostedApplication(MenuAdapter menuAdapter)
        {
            _menuAdapter = menuAdapter;
            _menuAdapter.OnMenuClicked += MenuAdapter_OnMenuClicked;
            _menuAdapter.LoadMenus(new List<X3MenuItem>
            {
                new X3MenuItem
                {
                    Title = "_File",
                    Tag = "File",
                    IsEnabled = true,
                    MenuItems = new List<X3MenuItem>
                    {
                        new X3MenuItem
                        {
                            Title = "_Open",
                            Tag = "File.Open",
                            IsEnabled = true,
                            WindowsShortcut = new X3ShortcutKey { Key = Key.O, Modifiers = ModifierKeys.Control }
                        },
                        new X3MenuItem { Title = "_Checkable", Tag = CheckableTag, IsEnabled = true }
                    }
                }
            });
        }

        private void MenuAdapter_OnMenuClicked(object sender, MenuItemClickedEventArgs e)
        {
            if (e.Tag == CheckableTag)
            {
                _isChecked = !_isChecked;
                _menuAdapter.UpdateMenuItems(new BatchUpdateMenuItemRequest
                {
                    Updates = new List<UpdateMenuItem> { new UpdateMenuItem { Tag = CheckableTag, IsChecked = _isChecked } }
                });
            }
        }
    }
}
