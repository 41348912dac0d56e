/*
 * Routed event data that carries an updated appointment together with a RecordChange flag.
 */
using System.Windows;
using Dorvolor.DataTypes.GridInterfaces;

namespace Dorvolor.DataTypes.EventArguments
{
    public class AppointmentUpdatedEventArgs : RoutedEventArgs
    {
        public IAppointment UpdatedAppointment { get; set; }
        public bool RecordChange { get; set; }
    }
}
