/*
 * Routed event data carrying the selected dates before and after a change.
 */
namespace Dorvolor.DataTypes.EventArguments
{
    using System;
    using System.Collections.Generic;

    public class SelectedDatesChangedEventArgs : System.Windows.RoutedEventArgs
    {
        public List<DateTime> OldValues { get; set; }
        public List<DateTime> NewValues { get; set; }
    }

}
