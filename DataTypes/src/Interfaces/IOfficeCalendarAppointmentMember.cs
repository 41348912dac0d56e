namespace Dorvolor.DataTypes.Interfaces
{
    /// <summary>
    /// An attendee of an office calendar appointment.
    /// </summary>
    public interface IOfficeCalendarAppointmentMember
    {
        string FirstName { get; }

        string LastName { get; }

        string PracticeName { get; }

        string MemberType { get; }
    }
}
