namespace Dorvolor.DataTypes.Interfaces
{
    /// <summary>
    /// An attendee of an office calendar appointment.
    /// </summary>
    public interface IOfficeCalendarAppointmentMember
    {
    }
}
