/*
 * Pairs two independent VacationInformation sets, one for PTO and one for WellPay, behind getters
 * that create an empty instance on first read so callers never receive null.
 */
using System.ComponentModel;

namespace Dorvolor.DataTypes.DataClasses
{
    public class VacationSummary : INotifyPropertyChanged
    {
        #region Private Variables
        private VacationInformation _pTO;
        private VacationInformation _wellPay;
        #endregion

        #region Methods
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            if(this.PropertyChanged != null){this.PropertyChanged(this, new PropertyChangedEventArgs(name));}
        }
        #endregion

        #region Public Propertys
        public VacationInformation PTO
        {
            get
            {
                // Lazy creation raises no PropertyChanged, so assigning null acts as a reset: the
                // setter announces PTO, and the next read builds a new empty set without another
                // notification.
                if (_pTO == null)
                {
                    _pTO = new VacationInformation();
                }

                return _pTO;
            }
            set
            {
                _pTO = value;
                RaisePropertyChanged("PTO");
            }
        }

        public VacationInformation WellPay
        {
            get
            {
                // Same lazy rule as PTO; each lazily created instance is separate from the other.
                if (_wellPay == null)
                {
                    _wellPay = new VacationInformation();
                }

                return _wellPay;
            }
            set
            {
                _wellPay = value;
                RaisePropertyChanged("WellPay");
            }
        }

        #endregion
    }
}
