/*
 * Extends the morning meeting settings with six lists of integer ids and four integer counters,
 * all serialized as data members. The constructor creates three of the lists. Records, Exams and
 * Recall create theirs on first read, so those three getters never return null. Every setter
 * compares by reference and raises a notification named after the property only when a different
 * object or value is assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Dorvolor.DataTypes;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.ReportSettings
{
    [Serializable]
    [DataContract(Name = "MorningMeetingSettings2390")]
    public class MorningMeetingSettings2390 : MorningMeetingSettings
    {
        [DataMember]
        private List<int> _transactionTypes;
        [DataMember]
        private List<int> _recBackId;
        [DataMember]
        private List<int> _records;
        [DataMember]
        private List<int> _exams;
        [DataMember]
        private List<int> _recall;
        [DataMember]
        private List<int> _notSureId;
        [DataMember]
        private int _phase1;
        [DataMember]
        private int _phase2;
        [DataMember]
        private int _full;
        [DataMember]
        private int _partial;

        /// <summary>
        /// The parameterless base constructor runs implicitly first and sets the date. _records,
        /// _exams and _recall are left null here and are filled lazily by their getters.
        /// </summary>
        public MorningMeetingSettings2390()
        {
            _transactionTypes = new List<int>();
            _recBackId = new List<int>();
            _notSureId = new List<int>();
        }

        public List<int> TransactionTypes
        {
            get { return _transactionTypes; }
            set
            {
                // This is a reference comparison. Assigning a new list with the same ids still
                // notifies, while adding or removing items in the returned list raises no
                // notification.
                if (value != _transactionTypes)
                {
                    _transactionTypes = value;
                    NotifyPropertyChanged("TransactionTypes");
                }
            }
        }
        public List<int> RecBackId
        {
            get { return _recBackId; }
            set
            {
                if (value != _recBackId)
                {
                    _recBackId = value;
                    NotifyPropertyChanged("RecBackId");
                }
            }
        }
        public List<int> Records
        {
            // A null field becomes a new empty list on the next read, whether it was never set or
            // was set to null through the setter. The same list is then kept, so edits made to it
            // persist.
            get { return _records ?? (_records = new List<int>()); }
            set
            {
                if (value != _records)
                {
                    _records = value;
                    NotifyPropertyChanged("Records");
                }
            }
        }
        public List<int> Exams
        {
            get { return _exams ?? (_exams = new List<int>()); }
            set
            {
                if (value != _exams)
                {
                    _exams = value;
                    NotifyPropertyChanged("Exams");
                }
            }
        }
        public List<int> Recall
        {
            get { return _recall ?? (_recall = new List<int>()); }
            set
            {
                if (value != _recall)
                {
                    _recall = value;
                    NotifyPropertyChanged("Recall");
                }
            }
        }
        public List<int> NotSureId
        {
            get { return _notSureId; }
            set
            {
                if (value != _notSureId)
                {
                    _notSureId = value;
                    NotifyPropertyChanged("NotSureId");
                }
            }
        }
        /// <summary>
        /// The four counters start at zero and have no range check. Any int, negatives included, is
        /// stored.
        /// </summary>
        public int Phase1
        {
            get { return _phase1; }
            set
            {
                if (value != _phase1)
                {
                    _phase1 = value;
                    NotifyPropertyChanged("Phase1");
                }
            }
        }
        public int Phase2
        {
            get { return _phase2; }
            set
            {
                if (value != _phase2)
                {
                    _phase2 = value;
                    NotifyPropertyChanged("Phase2");
                }
            }
        }
        public int Full
        {
            get { return _full; }
            set
            {
                if (value != _full)
                {
                    _full = value;
                    NotifyPropertyChanged("Full");
                }
            }
        }
        public int Partial
        {
            get { return _partial; }
            set
            {
                if (value != _partial)
                {
                    _partial = value;
                    NotifyPropertyChanged("Partial");
                }
            }
        }
    }
}
