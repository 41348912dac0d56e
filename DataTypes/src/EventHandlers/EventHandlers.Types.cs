/*
 * Defines the handler signature for selected-dates-changed events: a source object plus event
 * arguments.
 */
using Dorvolor.DataTypes.EventArguments;

namespace Dorvolor.DataTypes.EventHandlers
{
    public delegate void SelectedDatesChangedEventHandler(object source, SelectedDatesChangedEventArgs args);
}
