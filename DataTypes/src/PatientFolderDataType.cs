/*
 * Bit flags naming sections of a patient folder; each value is a distinct power of two, so several
 * can be ORed into one mask, with None as zero.
 */
using System;

namespace Dorvolor.DataTypes
{
    [Flags]
    public enum PatientFolderDataType
    {
        PatientInfo = 1,
        Alerts = 2, 
        Appointments = 4,
        Correspondence = 8,
        Family = 16,
        Financial = 32,
        Transactions = 64,
        Findings = 128,
        Milestones = 256,
        Notepad = 512,
        ResponsibleParties = 1024,
        Referrers = 2048,
        OnlineForms = 4096,
        InsuranceCompanies = 8192,
        None = 0
    }
}
