/*
 * Declares the shape of a patient contract: integer ids linking the patient, responsible party,
 * insurance detail and phase, two Money amounts, and a read-only billing name.
 */
namespace Dorvolor.DataTypes.FinancialInterfaces
{
    public interface IPatientContract
    {
        string BillingName { get; }                                                      
        int ContractId { get; set; } 
        int PatientId { get; set; }
        int ResponsiblePartyId { get; set; }
        int InsuranceDetailId { get; set; }
        Money AmountDue { get; set; }
        Money Balance { get; set; }
        int PhaseId { get; set; }
    }
}
