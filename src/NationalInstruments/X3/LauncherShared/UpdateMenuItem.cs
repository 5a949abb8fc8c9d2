using System;
using System.Collections.Generic;

namespace NationalInstruments.X3.LauncherShared
{
    /// <summary>
    /// A change to the menu item with this tag; a null flag leaves that flag as it is.
    /// </summary>
    public class UpdateMenuItem
    {
        public String Tag { get; set; }
        public bool? IsEnabled { get; set; }
        public bool? IsHidden { get; set; }
        public bool? IsChecked { get; set; }
    }

    public class BatchUpdateMenuItemRequest
    {
        public List<UpdateMenuItem> Updates { get; set; }
    }
}
