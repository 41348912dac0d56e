/*
 * An office offered for selection: id, name and a selected flag.
 */
namespace Dorvolor.DataTypes.Interfaces
{
    public interface IOfficeCalendarOffice
    {
        int Id { get; set; }
        string Name { get; set; }
        bool IsSelected { get; set; }
    }
}
