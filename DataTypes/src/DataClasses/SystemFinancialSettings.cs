using System;
using System.ComponentModel;
using System.Windows;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.DataClasses
{
    // Data-holding class should not need to know of business logic. That said, there is massive of amounts of legacy
    // code, that for new data model properties, would benefit from some simple data binding to control its initialization.
    // For the time being, just be aware of this data binding coupling with the entity, if seen that there are two attributes
    // needed for data binding purposes, breakout should be considered.

    /// <summary>
    /// This class holds the financial settings
    /// </summary>
    public class SystemFinancialSettings : INotifyPropertyChanged
    {
        #region private member variables

        /// <summary>
        /// Every field starts at its CLR default: false, or null for the date. The attribute
        /// DefaultValue does not set these.
        /// </summary>
        private bool _assignBatchNumberToBulkPayments;
        private bool _transferContractsOnPatientOfficeChange;
        private bool _transferContractsOnPatientOrthodontistChange;
        private DateTime? _minimumPostingDate;

        #endregion

        #region public properties

        // Property name aligns with database field.
        [SystemData(Key = "AssignBatchNumberToBulkPayments")]
        public bool AssignBatchNumberToBulkPayments
        {
            get => _assignBatchNumberToBulkPayments;
            set
            {
                _assignBatchNumberToBulkPayments = value;
                RaisePropertyChanged("AssignBatchNumberToBulkPayments");
            }
        }


        /// <summary>
        /// DefaultValue = true is only metadata on the attribute. This class does not apply it, so
        /// the field is false until something assigns it.
        /// </summary>
        [SystemData(Key = "TransferContractsOnPatientOfficeChange", DefaultValue = true)]
        public bool TransferContractsOnPatientOfficeChange
        {
            get => _transferContractsOnPatientOfficeChange;
            set
            {
                _transferContractsOnPatientOfficeChange = value;
                RaisePropertyChanged("TransferContractsOnPatientOfficeChange");
            }
        }

        [SystemData(Key = "TransferContractsOnPatientOrthodontistChange", DefaultValue = true)]
        public bool TransferContractsOnPatientOrthodontistChange
        {
            get => _transferContractsOnPatientOrthodontistChange;
            set
            {
                _transferContractsOnPatientOrthodontistChange = value;
                RaisePropertyChanged("TransferContractsOnPatientOrthodontistChange");
            }
        }

        /// <summary>
        /// Null means no minimum posting date is held.
        /// </summary>
        [SystemData(Key = "MinimumPostingDate")]
        public DateTime? MinimumPostingDate
        {
            get => _minimumPostingDate;
            set
            {
                _minimumPostingDate = value;
                RaisePropertyChanged("MinimumPostingDate");
            }
        }

        #endregion

        #region INotifyPropertyChanged members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="name">Name of the property that changed.</param>
        protected void RaisePropertyChanged(String name)
        {
            // The handler check prevents a NullReferenceException when nothing is subscribed.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(name));
        }

        #endregion
    }
}
