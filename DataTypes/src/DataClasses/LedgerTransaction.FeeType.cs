/*
 * Exposes ContractFeeType as a non-nullable fee type: null reads as PatientResponsibility, and
 * writes go straight through.
 */
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses
{
    public partial class LedgerTransaction
    {
        public TreatmentFeeType FeeType
        {
            get { return ContractFeeType ?? TreatmentFeeType.PatientResponsibility; }
            set { ContractFeeType = value; }
        }
    }
}
