/*
 * Builds the WPF menu bar from a tree of X3MenuItem descriptions, gives each entry a routed
 * command and reports clicks by the entry's tag. MenuAdapter.LoadMenus clears the previous menus
 * and bindings, walks the tree recursively through LoadMenusHelper and records each MenuItem in a
 * map keyed by tag. UpdateMenuItems then changes the enabled, hidden and checked state by tag; an
 * update whose tag is not loaded yet is queued and replayed at the end of the next LoadMenus.
 * MenuCommand holds the enabled and hidden flags behind CanExecute and raises OnExecute with its
 * tag, which MenuAdapter forwards as OnMenuClicked.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

using NationalInstruments.X3.LauncherShared;
using NationalInstruments.X3.Shared;

namespace NationalInstruments.X3.Launcher
{
    [SuppressMessage("NationalInstruments.MeasurementStudio.Libraries", "LRT001:AllTypesAreInNationalInstrumentsNamespace", Justification = "TODO")]
    public class MenuAdapter
    {
        [SuppressMessage("NationalInstruments.MeasurementStudio.Libraries", "LRE003:EventsHaveProtectedEventRaiserMethods", Justification = "TODO")]
        public event EventHandler<MenuItemClickedEventArgs> OnMenuClicked;
        /// <summary>
        /// Maps each loaded tag to its MenuItem. It is rebuilt on every LoadMenus, and
        /// Dictionary.Add throws on a repeated tag, so tags must be unique across the whole tree,
        /// separators excepted.
        /// </summary>
        private Dictionary<String, MenuItem> _tagToMenuItemMap = new Dictionary<String, MenuItem>();
        /// <summary>
        /// Updates whose tag was unknown when they arrived, kept in arrival order until the next
        /// LoadMenus replays them.
        /// </summary>
        private List<UpdateMenuItem> _delayedUpdateMenuItems = new List<UpdateMenuItem>();

        private MainWindow _mainWindow;
        private Menu _mainMenu;
        private WebBrowser _browser;

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline", Justification = "TODO")]
        public MenuAdapter(MainWindow mainWindow)
        {
            // The adapter works directly on the window's menu and browser controls, so all three
            // references come from the one window passed in.
            _mainWindow = mainWindow;
            _mainMenu = mainWindow._mainMenu;
            _browser = mainWindow._browser;
        }

        [SuppressMessage("Microsoft.Design", "CA1002:DoNotExposeGenericLists", Justification = "TODO")]
        public void LoadMenus(List<X3MenuItem> menus)
        {
            // Clear the menus.
            _mainMenu.Items.Clear();
            // Clear() removes every command and input binding on the menu, browser and window, not
            // only the ones this class added, so a reload leaves no gesture bound to a command
            // from the previous tree.
            _mainMenu.CommandBindings.Clear();
            _browser.CommandBindings.Clear();
            _browser.InputBindings.Clear();
            _mainWindow.CommandBindings.Clear();
            _mainWindow.InputBindings.Clear();
            _tagToMenuItemMap.Clear();

            foreach (var item in menus)
            {
                // Top-level Mac-only entries get no MenuItem at all; LoadMenusHelper also ignores
                // them, so this skip keeps empty items out of the bar.
                if (item.IsMacOnly)
                {
                    // skip this item
                    continue;
                }

                // Each top-level entry gets a fresh MenuItem, filled and bound recursively before
                // it is added to the bar.
                MenuItem menuItem = new MenuItem();
                LoadMenusHelper(menuItem, item);
                _mainMenu.Items.Add(menuItem);
            }

            // Apply any requested updates that came in before the system was ready.
            List<UpdateMenuItem> itemsToUpdate = _delayedUpdateMenuItems.ToList();
            // The queue is copied and then cleared before the replay because UpdateMenuItems
            // appends any still-unmatched update to that same list; a tag that is still missing is
            // queued again for the next load. Replaying in arrival order means a later update to
            // the same flag of the same tag wins.
            BatchUpdateMenuItemRequest batchRequest = new BatchUpdateMenuItemRequest { Updates = itemsToUpdate };
            _delayedUpdateMenuItems.Clear();
            UpdateMenuItems(batchRequest);
        }

        /// <summary>
        /// Applies each update to the MenuItem with that tag, or queues it. For example, hiding tag
        /// "T" before any LoadMenus queues the update, and the next LoadMenus that creates "T"
        /// collapses it during the replay.
        /// </summary>
        public void UpdateMenuItems(BatchUpdateMenuItemRequest batchUpdateMenuItemRequest)
        {
            foreach (var menuUpdate in batchUpdateMenuItemRequest.Updates)
            {
                String menuTag = menuUpdate.Tag;
                if (_tagToMenuItemMap.ContainsKey(menuTag))
                {
                    MenuItem menuItem = _tagToMenuItemMap[menuTag];
                    // Every MenuItem in the map was given a MenuCommand in LoadMenusHelper, so
                    // this cast finds one for any mapped tag.
                    MenuCommand menuCommand = menuItem.Command as MenuCommand;

                    // Null means leave unchanged; only the flags actually supplied in an update
                    // are applied. Enabled and hidden go to the command, which feeds CanExecute;
                    // hidden also collapses the MenuItem, and checked goes straight to it.
                    if (menuUpdate.IsEnabled != null)
                        menuCommand.SetEnabled((bool)menuUpdate.IsEnabled);

                    if (menuUpdate.IsHidden != null)
                    {
                        menuCommand.SetHidden((bool)menuUpdate.IsHidden);
                        // Hiding both collapses the item and, through the command, makes
                        // CanExecute false, so a hidden entry's shortcut stops firing as well.
                        menuItem.Visibility = (bool)menuUpdate.IsHidden ? Visibility.Collapsed : Visibility.Visible;
                    }

                    if (menuUpdate.IsChecked != null)
                        menuItem.IsChecked = (bool)menuUpdate.IsChecked;
                }
                else
                {
                    // Nothing bounds or deduplicates this queue; several updates for the same
                    // unknown tag are all kept and replayed in order.
                    _delayedUpdateMenuItems.Add(menuUpdate);
                }
            }
        }

        [SuppressMessage("Microsoft.Performance", "CA1822:MarkMembersAsStatic", Justification = "TODO")]
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "TODO")]
        private KeyGesture GetKeyGesture(X3ShortcutKey shortcut)
        {
            System.Windows.Input.Key key;
            switch (shortcut.Key)
            {
                case LauncherShared.Key.None:
                    key = System.Windows.Input.Key.None;
                    break;
                case LauncherShared.Key.Return:
                    key = System.Windows.Input.Key.Return;
                    break;
                case LauncherShared.Key.Escape:
                    key = System.Windows.Input.Key.Escape;
                    break;
                case LauncherShared.Key.Space:
                    key = System.Windows.Input.Key.Space;
                    break;
                case LauncherShared.Key.PageUp:
                    // WPF names the page-up key Prior and the page-down key Next.
                    key = System.Windows.Input.Key.Prior;
                    break;
                case LauncherShared.Key.PageDown:
                    key = System.Windows.Input.Key.Next;
                    break;
                case LauncherShared.Key.Home:
                    key = System.Windows.Input.Key.Home;
                    break;
                case LauncherShared.Key.Left:
                    key = System.Windows.Input.Key.Left;
                    break;
                case LauncherShared.Key.Up:
                    key = System.Windows.Input.Key.Up;
                    break;
                case LauncherShared.Key.Right:
                    key = System.Windows.Input.Key.Right;
                    break;
                case LauncherShared.Key.Down:
                    key = System.Windows.Input.Key.Down;
                    break;
                case LauncherShared.Key.PrintScreen:
                    // Snapshot is WPF's name for the Print Screen key.
                    key = System.Windows.Input.Key.Snapshot;
                    break;
                case LauncherShared.Key.Delete:
                    key = System.Windows.Input.Key.Delete;
                    break;
                case LauncherShared.Key.Zero:
                    // Digits map to the main-row keys D0 to D9, not the numeric keypad.
                    key = System.Windows.Input.Key.D0;
                    break;
                case LauncherShared.Key.One:
                    key = System.Windows.Input.Key.D1;
                    break;
                case LauncherShared.Key.Two:
                    key = System.Windows.Input.Key.D2;
                    break;
                case LauncherShared.Key.Three:
                    key = System.Windows.Input.Key.D3;
                    break;
                case LauncherShared.Key.Four:
                    key = System.Windows.Input.Key.D4;
                    break;
                case LauncherShared.Key.Five:
                    key = System.Windows.Input.Key.D5;
                    break;
                case LauncherShared.Key.Six:
                    key = System.Windows.Input.Key.D6;
                    break;
                case LauncherShared.Key.Seven:
                    key = System.Windows.Input.Key.D7;
                    break;
                case LauncherShared.Key.Eight:
                    key = System.Windows.Input.Key.D8;
                    break;
                case LauncherShared.Key.Nine:
                    key = System.Windows.Input.Key.D9;
                    break;
                case LauncherShared.Key.A:
                    key = System.Windows.Input.Key.A;
                    break;
                case LauncherShared.Key.B:
                    key = System.Windows.Input.Key.B;
                    break;
                case LauncherShared.Key.C:
                    key = System.Windows.Input.Key.C;
                    break;
                case LauncherShared.Key.D:
                    key = System.Windows.Input.Key.D;
                    break;
                case LauncherShared.Key.E:
                    key = System.Windows.Input.Key.E;
                    break;
                case LauncherShared.Key.F:
                    key = System.Windows.Input.Key.F;
                    break;
                case LauncherShared.Key.G:
                    key = System.Windows.Input.Key.G;
                    break;
                case LauncherShared.Key.H:
                    key = System.Windows.Input.Key.H;
                    break;
                case LauncherShared.Key.I:
                    key = System.Windows.Input.Key.I;
                    break;
                case LauncherShared.Key.J:
                    key = System.Windows.Input.Key.J;
                    break;
                case LauncherShared.Key.K:
                    key = System.Windows.Input.Key.K;
                    break;
                case LauncherShared.Key.L:
                    key = System.Windows.Input.Key.L;
                    break;
                case LauncherShared.Key.M:
                    key = System.Windows.Input.Key.M;
                    break;
                case LauncherShared.Key.N:
                    key = System.Windows.Input.Key.N;
                    break;
                case LauncherShared.Key.O:
                    key = System.Windows.Input.Key.O;
                    break;
                case LauncherShared.Key.P:
                    key = System.Windows.Input.Key.P;
                    break;
                case LauncherShared.Key.Q:
                    key = System.Windows.Input.Key.Q;
                    break;
                case LauncherShared.Key.R:
                    key = System.Windows.Input.Key.R;
                    break;
                case LauncherShared.Key.S:
                    key = System.Windows.Input.Key.S;
                    break;
                case LauncherShared.Key.T:
                    key = System.Windows.Input.Key.T;
                    break;
                case LauncherShared.Key.U:
                    key = System.Windows.Input.Key.U;
                    break;
                case LauncherShared.Key.V:
                    key = System.Windows.Input.Key.V;
                    break;
                case LauncherShared.Key.W:
                    key = System.Windows.Input.Key.W;
                    break;
                case LauncherShared.Key.X:
                    key = System.Windows.Input.Key.X;
                    break;
                case LauncherShared.Key.Y:
                    key = System.Windows.Input.Key.Y;
                    break;
                case LauncherShared.Key.Z:
                    key = System.Windows.Input.Key.Z;
                    break;
                case LauncherShared.Key.F1:
                    key = System.Windows.Input.Key.F1;
                    break;
                case LauncherShared.Key.F2:
                    key = System.Windows.Input.Key.F2;
                    break;
                case LauncherShared.Key.F3:
                    key = System.Windows.Input.Key.F3;
                    break;
                case LauncherShared.Key.F4:
                    key = System.Windows.Input.Key.F4;
                    break;
                case LauncherShared.Key.F5:
                    key = System.Windows.Input.Key.F5;
                    break;
                case LauncherShared.Key.F6:
                    key = System.Windows.Input.Key.F6;
                    break;
                case LauncherShared.Key.F7:
                    key = System.Windows.Input.Key.F7;
                    break;
                case LauncherShared.Key.F8:
                    key = System.Windows.Input.Key.F8;
                    break;
                case LauncherShared.Key.F9:
                    key = System.Windows.Input.Key.F9;
                    break;
                case LauncherShared.Key.F10:
                    key = System.Windows.Input.Key.F10;
                    break;
                case LauncherShared.Key.F11:
                    key = System.Windows.Input.Key.F11;
                    break;
                case LauncherShared.Key.F12:
                    key = System.Windows.Input.Key.F12;
                    break;
                case LauncherShared.Key.Slash:
                    {
                        // Oem2 is the key that carries the slash on a US keyboard layout.
                        key = System.Windows.Input.Key.Oem2;
                    }
                    break;
                default:
                    // Unlisted keys fall through to None and then face the same KeyGesture
                    // validation below.
                    key = System.Windows.Input.Key.None;
                    break;
            }

            System.Windows.Input.ModifierKeys modifiers = System.Windows.Input.ModifierKeys.None;
            // Each modifier flag is tested on its own and ORed in, so Control plus Shift yields
            // ModifierKeys.Control | ModifierKeys.Shift.
            if (shortcut.Modifiers.HasFlag(LauncherShared.ModifierKeys.Alt))
            {
                modifiers |= System.Windows.Input.ModifierKeys.Alt;
            }

            if (shortcut.Modifiers.HasFlag(LauncherShared.ModifierKeys.Control))
            {
                modifiers |= System.Windows.Input.ModifierKeys.Control;
            }

            if (shortcut.Modifiers.HasFlag(LauncherShared.ModifierKeys.Shift))
            {
                modifiers |= System.Windows.Input.ModifierKeys.Shift;
            }

            if (shortcut.Modifiers.HasFlag(LauncherShared.ModifierKeys.Windows))
            {
                modifiers |= System.Windows.Input.ModifierKeys.Windows;
            }

            // KeyGesture's constructor throws for some combinations, such as a letter with no
            // modifier; such a shortcut is logged and dropped, and null is returned.
            KeyGesture gesture = null;
            try
            {
                gesture = new KeyGesture(key, modifiers);
            }
            catch (NotSupportedException ex)
            {
                // The failure is only logged; the caller treats the null result as an item without
                // a shortcut.
                X3Log.DebugLog.ReportError(ex, "exception trying to make a shortcut of " + modifiers + " and " + key);
            }

            return gesture;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Go away")]
        private void LoadMenusHelper(MenuItem menuItem, X3MenuItem parentItem)
        {
            // Mac-only entries produce no command, binding or map entry; both callers also skip
            // them, so no empty MenuItem is added.
            if (parentItem.IsMacOnly)
            {
                return;
            }

            MenuCommand menuCommand;
            // A shortcut is bound on both the browser and the main window so the gesture fires
            // whichever of them has keyboard focus. Items without a shortcut, or with one WPF does
            // not allow, are bound only on the menu, so they run only when chosen from it.
            KeyGesture gesture = parentItem.WindowsShortcut != null ? GetKeyGesture(parentItem.WindowsShortcut) : null;
            if (gesture != null)
            {
                // The gesture is passed to the command as well, which lets WPF show it as the
                // item's input-gesture text.
                menuCommand = MenuCommand.CreateCommand(parentItem, gesture);
                // A CommandBinding supplies the Executed and CanExecute handlers on that element;
                // the InputBinding maps the key gesture to the command there.
                _browser.CommandBindings.Add(new CommandBinding(menuCommand, menuCommand.ExecuteHandler, menuCommand.CanExecuteHandler));
                _browser.InputBindings.Add(new InputBinding(menuCommand, gesture));

                _mainWindow.CommandBindings.Add(new CommandBinding(menuCommand, menuCommand.ExecuteHandler, menuCommand.CanExecuteHandler));
                _mainWindow.InputBindings.Add(new InputBinding(menuCommand, gesture));
            }
            else
            {
                // Without a gesture the command is bound only on the menu below, so it runs only
                // when picked from the menu.
                menuCommand = MenuCommand.CreateCommand(parentItem);
            }

            // Each command's OnExecute is routed through MenuItem_Executed, so one OnMenuClicked
            // event covers every entry in the tree.
            menuCommand.OnExecute += MenuItem_Executed;
            // A click on any MenuItem routes its command up to the menu, where this binding
            // supplies the handlers; without it the item would find no handler in the menu.
            _mainMenu.CommandBindings.Add(new CommandBinding(menuCommand, menuCommand.ExecuteHandler, menuCommand.CanExecuteHandler));

            menuItem.Header = parentItem.Title;
            menuItem.Tag = parentItem.Tag;
            // With a command assigned, WPF also drives the item's enabled state from CanExecute,
            // which reads the same IsEnabled and IsHidden values copied into the command.
            menuItem.IsEnabled = parentItem.IsEnabled;
            menuItem.Visibility = parentItem.IsHidden ? Visibility.Collapsed : Visibility.Visible;
            menuItem.IsChecked = parentItem.IsChecked;
            menuItem.Command = menuCommand;

            // An invalid language tag makes GetLanguage throw; the error is logged and the item
            // keeps its inherited language.
            if (!String.IsNullOrEmpty(parentItem.LanguageOverrideString))
            {
                try
                {
                    menuItem.Language = System.Windows.Markup.XmlLanguage.GetLanguage(parentItem.LanguageOverrideString);
                }
                catch (Exception ex)
                {
                    X3Log.DebugLog.ReportError(ex, "exception trying to set menuItem.Language to " + parentItem.LanguageOverrideString);
                }
            }

            // Registered before the children are loaded, so parents enter the map ahead of their
            // descendants. A repeated or null tag throws here and stops the load partway through.
            _tagToMenuItemMap.Add(parentItem.Tag, menuItem);

            if (parentItem.MenuItems != null)
            {
                foreach (X3MenuItem item in parentItem.MenuItems)
                {
                    if (item.IsMacOnly)
                    {
                        // skip this item
                        continue;
                    }

                    // A child with this fixed tag becomes a plain Separator, with no command, no
                    // binding and no map entry.
                    if (item.Tag.Equals("{1AF63942-536A-4F89-AC8D-69BC803EB302}"))
                    {
                        menuItem.Items.Add(new Separator());
                        continue;
                    }

                    MenuItem subMenuItem = new MenuItem();
                    // Recursion depth follows the depth of the description tree.
                    LoadMenusHelper(subMenuItem, item);
                    menuItem.Items.Add(subMenuItem);
                }
            }
        }

        /// <summary>
        /// Re-raises the command's event with the adapter as sender, keeping the same event args
        /// and therefore the tag.
        /// </summary>
        private void MenuItem_Executed(object sender, MenuItemClickedEventArgs e)
        {
            if (OnMenuClicked != null)
            {
                OnMenuClicked(this, e);
            }
        }
    }

    [SuppressMessage("NationalInstruments.MeasurementStudio.Libraries", "LRT001:AllTypesAreInNationalInstrumentsNamespace", Justification = "TODO")]
    public class MenuCommand : RoutedCommand
    {
        [SuppressMessage("NationalInstruments.MeasurementStudio.Libraries", "LRE003:EventsHaveProtectedEventRaiserMethods", Justification = "TODO")]
        public event EventHandler<MenuItemClickedEventArgs> OnExecute;
        private String _tag;
        private bool _isEnabled;
        private bool _isHidden;

        /// <summary>
        /// Uses RoutedCommand's parameterless constructor, so the command has no name, owner type
        /// or input gestures.
        /// </summary>
        private MenuCommand(String tag, bool isEnabled, bool isHidden)
        {
            _tag = tag;
            _isEnabled = isEnabled;
            _isHidden = isHidden;
        }

        /// <summary>
        /// The tag becomes the command name, MenuAdapter the owner type, and the collection its
        /// input gestures.
        /// </summary>
        private MenuCommand(String tag, bool isEnabled, bool isHidden, InputGestureCollection gestures)
            : base(tag, typeof(MenuAdapter), gestures)
        {
            _tag = tag;
            _isEnabled = isEnabled;
            _isHidden = isHidden;
        }

        public static MenuCommand CreateCommand(X3MenuItem menuItem)
        {
            return new MenuCommand(menuItem.Tag, menuItem.IsEnabled, menuItem.IsHidden);
        }

        /// <summary>
        /// Wraps the single gesture in a collection, as the RoutedCommand constructor expects.
        /// </summary>
        public static MenuCommand CreateCommand(X3MenuItem menuItem, InputGesture gesture)
        {
            InputGestureCollection coll = new InputGestureCollection();
            coll.Add(gesture);
            return new MenuCommand(menuItem.Tag, menuItem.IsEnabled, menuItem.IsHidden, coll);
        }

        /// <summary>
        /// This only stores the flag; menu items and shortcuts see it when WPF next requeries
        /// CanExecute.
        /// </summary>
        public void SetEnabled(bool isEnabled)
        {
            _isEnabled = isEnabled;
        }

        public void SetHidden(bool isHidden)
        {
            _isHidden = isHidden;
        }

        [SuppressMessage("NationalInstruments.MeasurementStudio.Libraries", "LRM001:EventHandlerMethodsArePrivateOrProtected", Justification = "TODO")]
        public void CanExecuteHandler(Object sender, CanExecuteRoutedEventArgs e)
        {
            // The command runs only when it is enabled and not hidden. For example, enabled true
            // and hidden true gives false, so a hidden item's shortcut does nothing.
            e.CanExecute = _isEnabled && !_isHidden;
        }

        [SuppressMessage("NationalInstruments.MeasurementStudio.Libraries", "LRM001:EventHandlerMethodsArePrivateOrProtected", Justification = "TODO")]
        public void ExecuteHandler(Object sender, ExecutedRoutedEventArgs e)
        {
            if (OnExecute != null)
            {
                // Reports the command itself as sender and its tag in the args; the
                // ExecutedRoutedEventArgs are not passed on.
                OnExecute(this, new MenuItemClickedEventArgs(_tag));
            }
        }
    }

    [SuppressMessage("NationalInstruments.MeasurementStudio.Libraries", "LRT001:AllTypesAreInNationalInstrumentsNamespace", Justification = "TODO")]
    public class MenuItemClickedEventArgs : System.EventArgs
    {
        public String Tag
        {
            get;
            // The tag can be set only through the constructor.
            private set;
        }

        public MenuItemClickedEventArgs(String tag)
        {
            Tag = tag;
        }
    }
}
