/*
 * A patient's reward card: number, primary code, entry date and operator, and inactive and deleted
 * flags. IsDirty has no setter, so change tracking is left to the implementer; LastUse may be
 * null.
 */
using System;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IPatientRewardCard
    {
        string CardNumber { get; set; }
        DateTimeOffset EntryDate { get; set; }
        int EntryOperatorId { get; set; }
        int Id { get; set; }
        bool IsDeleted { get; set; }
        bool IsDirty { get; }
        bool IsInactive { get; set; }
        DateTime? LastUse { get; set; }
        int PatientId { get; set; }
        string PatientName { get; set; }
        string PrimaryCode { get; set; }
        string OperatorAbbr { get; set; }
    }
}
