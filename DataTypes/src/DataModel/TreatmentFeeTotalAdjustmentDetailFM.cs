/*
 * Adds Money-typed views over the raw decimal columns, plus two extra serialized fields, to the
 * same entity class. Money setters write the raw decimal, then notify both the property and
 * AdjustedFeeTotal, which is recomputed on each read.
 */
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataModel
{
    public partial class TreatmentFeeTotalAdjustmentDetail : INotifyPropertyChanged
    {
        public Money AdjustedFeeTotal
        {
            get { return PriorFeeTotal + Amount; }
        }

        public Money Amount
        {
            get { return (Money)ttadAmount; }
            // One assignment raises three notifications: "ttadAmount" from the raw setter, then
            // "Amount" and "AdjustedFeeTotal". Each one also marks the entity Modified unless it
            // is Added or Deleted.
            set
            {
                ttadAmount = value.Amount;
                OnPropertyChanged("Amount");
                OnPropertyChanged("AdjustedFeeTotal");
            }
        }

        [DataMember]
        public string EntryOperatorName
        {
            get { return _entryOperatorName; }
            // There is no equality check, so every assignment notifies and can mark the entity
            // Modified, even when the value is unchanged. PatientId behaves the same way.
            set
            {
                _entryOperatorName = value;
                OnPropertyChanged("EntryOperatorName");
            }
        }
        private string _entryOperatorName;

        [DataMember]
        public int PatientId
        {
            get { return _patientId; }
            set
            {
                _patientId = value;
                OnPropertyChanged("PatientId");
            }
        }
        private int _patientId;

        public Money PriorFeeTotal
        {
            get
            {
                return (Money)ttadPriorFeeTotal;
            }
            set
            {
                ttadPriorFeeTotal = value.Amount;
                OnPropertyChanged("PriorFeeTotal");
                OnPropertyChanged("AdjustedFeeTotal");
            }
        }
    }
}
