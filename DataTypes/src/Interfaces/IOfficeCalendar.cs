/*
 * One office calendar; its office and orthodontist ids are nullable, so either may be null.
 */
namespace Dorvolor.DataTypes.Interfaces
{
    public interface IOfficeCalendar
    {
        int Id { get; set; }
        bool IsSelected { get; set; }
        string Description { get; set; }
        int? OrthodontistId { get; set; }
        int? OfficeId { get; set; }
        bool IsDeleted { get; set; }
    }
}
