/*
 * One prize request row: patient and prize names, the prize cost, the patient's current point
 * balance, and the request date.
 */
using System;

namespace Dorvolor.DataTypes.Interfaces
{
    public interface IPatientRewardPrizeRequest
    {
        string PatientName { get; set; }
        string PrizeName { get; set; }
        int PrizeCost { get; set; }
        int CurrentPointBalance { get; set; }
        int Id { get; set; }
        DateTime RequestDate { get; set; }
    }
}
