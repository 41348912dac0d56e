/*
 * Holds one finalized report entry (a report number, office, operator name and finalization time)
 * as a data contract whose every setter raises PropertyChanged, even when the value is unchanged.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;


namespace Dorvolor.DataTypes.DataClasses
{
    [DataContract]
    public class TransactionReportHstoryItem : INotifyPropertyChanged
    {
        #region Private Variables
        /// <summary>
        /// The field, not the property, carries DataMember, so serialization keeps the time with
        /// its original offset and deserialization fills it without raising PropertyChanged.
        /// </summary>
        [DataMember] private DateTimeOffset _finalizedTimeStamp;
        private Nullable<int> _officeId;
        private string _operatorName;
        private int _reportNumber;
        #endregion
        #region Public Propertys
        /// <summary>
        /// ToLocalTime keeps the instant but shifts it to the local offset, so a value set as
        /// 12:00+00:00 reads back as 14:00+02:00 on a machine two hours ahead.
        /// </summary>
        public DateTimeOffset FinalizedTimeStamp { get { return _finalizedTimeStamp.ToLocalTime(); }
            set { _finalizedTimeStamp = value;
                RaisePropertyChanged("FinalizedTimeStamp");
            }
        }
        [DataMember]public Nullable<int> OfficeId {
            get { return _officeId;}
            set { _officeId = value;
                RaisePropertyChanged("OfficeId");
            }
        }
        [DataMember]public string OperatorName {
            get { return _operatorName; }
            set { _operatorName = value;
                RaisePropertyChanged("OperatorName");

            }
        }
        [DataMember]public int ReportNumber {
            get { return _reportNumber; }
            set { _reportNumber = value;
                RaisePropertyChanged("ReportNumber");
            }
        }
        #endregion
        #region Methods
        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged(string name)
        {
            if (this.PropertyChanged != null){this.PropertyChanged(this, new PropertyChangedEventArgs(name));}
        }
        #endregion
    }
}
