/*
 * Adds tracked scalar columns and two child lists to the form template entity. Each scalar setter
 * skips equal values and otherwise calls OnPropertyChanged with the property name. The answer and
 * document lists are plain auto-properties: nothing in their accessors creates them or subscribes
 * to their changes. ClearNavigationProperties empties OnlineForms and OnlineFormsQuestions without
 * a check, and empties the two lists only when they have been assigned.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;


namespace Dorvolor.DataTypes.DataModel 
{
    /// <summary>
    /// Form template that OnlineForm rows reference through onOMid. This part adds the import
    /// columns and the answer and document lists to the generated part in DataModel.cs.
    /// </summary>
    [KnownType(typeof(PatientRewardTracking))]
    [KnownType(typeof(OnlineFormsAnswer))]
    [KnownType(typeof(PatientModel))]
    [KnownType(typeof(OnlineForm))]
    [KnownType(typeof(OnlineFormsDocument))]
    public partial class OnlineFormsName : IObjectWithChangeTracker, INotifyPropertyChanged
    {
        #region Primitive Properties
    
        [DataMember]
        public string OnlineType
        {
            get
            {
                return _onlineType;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string in a new
                // instance raises nothing.
                if (_onlineType != value)
                {
                    _onlineType = value;
                    OnPropertyChanged("OnlineType");
                }
            }
        }
        private string _onlineType;
    
        [DataMember]
        public string OnlineName
        {
            get
            {
                return _onlineName;
            }
            set
            {
                if (_onlineName != value)
                {
                    _onlineName = value;
                    OnPropertyChanged("OnlineName");
                }
            }
        }
        private string _onlineName;
    
        /// <summary>
        /// Nullable comparison treats null and a number as different, so moving between null and 0
        /// counts as a change.
        /// </summary>
        [DataMember]
        public Nullable<int> OrderCounter
        {
            get
            {
                return _orderCounter;
            }
            set
            {
                if (_orderCounter != value)
                {
                    _orderCounter = value;
                    OnPropertyChanged("OrderCounter");
                }
            }
        }
        private Nullable<int> _orderCounter;
    
        [DataMember]
        public string ProductCode
        {
            get
            {
                return _productCode;
            }
            set
            {
                if (_productCode != value)
                {
                    _productCode = value;
                    OnPropertyChanged("ProductCode");
                }
            }
        }
        private string _productCode;
    
        [DataMember]
        public byte Inactive
        {
            get
            {
                return _inactive;
            }
            set
            {
                if (_inactive != value)
                {
                    _inactive = value;
                    OnPropertyChanged("Inactive");
                }
            }
        }
        private byte _inactive;
    
        [DataMember]
        public System.DateTime ImportDate
        {
            get
            {
                return _importDate;
            }
            set
            {
                // DateTime comparison uses ticks only, so a value that differs just in Kind is not
                // treated as a change.
                if (_importDate != value)
                {
                    _importDate = value;
                    OnPropertyChanged("ImportDate");
                }
            }
        }
        private System.DateTime _importDate;
        /// <summary>
        /// Exam raises PropertyChanged and marks the object Modified, so a change here is
        /// recorded as an edit.
        /// </summary>
        [DataMember]
        public byte[] Exam
        {
            get
            {
                return _exam;
            }
            set
            {
                // For a byte array, != compares references. Assigning a new array with identical
                // contents still counts as a change, while changing bytes inside the current array
                // raises nothing.
                if (_exam != value)
                {
                    _exam = value;
                    OnPropertyChanged("Exam");
                }
            }
        }
        private byte[] _exam;
        /// <summary>
        /// Like Exam, REWARD1 raises PropertyChanged and marks the object Modified.
        /// </summary>
        [DataMember]
        public int REWARD1
        {
            get
            {
                return _rEWARD1;
            }
            set
            {
                if (_rEWARD1 != value)
                {
                    _rEWARD1 = value;
                    OnPropertyChanged("REWARD1");
                }
            }
        }
        private int _rEWARD1;
        #endregion
    
        #region Navigation Properties
    
        /// <summary>
        /// Unlike the child collections on OnlineForm, this list is neither created on read nor
        /// guarded against replacement while tracking, so it can be null.
        /// </summary>
        [DataMember]
        public TrackableCollection<OnlineFormsAnswer> OnlineFormsAnswers
        {
            get;
            set;
        }
    
        [DataMember]
        public TrackableCollection<OnlineFormsDocument> OnlineFormsDocuments
        {
            get;
            set;
        }

        #endregion
    
    
        #region Association Fixup
    
        /// <summary>
        /// The answer and document lists are checked for null because their auto-properties have no
        /// default. Clearing the other two collections goes through their own clear behavior.
        /// </summary>
        protected virtual void ClearNavigationProperties()
        {
            OnlineForms.Clear();
            OnlineFormsQuestions.Clear();
            if (OnlineFormsAnswers != null)
            {
                OnlineFormsAnswers.Clear();
            }
            if (OnlineFormsDocuments != null)
            {
                OnlineFormsDocuments.Clear();
            }
        }

        #endregion
    }
}
