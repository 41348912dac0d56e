/*
 * Exposes the decimal PolicyMaximum as Money, casting on read and storing only the amount on
 * write.
 */
namespace Dorvolor.DataTypes.DataModel
{
    public partial class InsurancePlan
    {
        public Money PolicyMaximumAmount
        {
            get { return (Money)PolicyMaximum;}
            set
            {
                PolicyMaximum = value.Amount;
                // Both events fire even when the amount is unchanged, unlike PolicyMaximum's own
                // equality check.
                OnPropertyChanged("PolicyMaximumAmount");
                OnPropertyChanged("PolicyMaximum");
            }
        }
    }
}
