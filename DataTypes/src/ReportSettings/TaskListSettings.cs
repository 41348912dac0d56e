/*
 * Holds task list report options: an operator id; visibility switches for all operators, completed
 * tasks, today-only tasks and old completed tasks; and a sort field with a direction. Each setter
 * stores and notifies only when the value differs. No property changes any other.
 */
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.ReportSettings
{
    [DataContract, Serializable]
    public class TaskListSettings : ReportSettings
    {
        #region Vars

        /// <summary>
        /// Starts at 0; no code ties it to IsAllOperatorsVisible, so both can be set at the same
        /// time.
        /// </summary>
        [DataMember] protected int _operatorId;
        [DataMember] protected bool _isAllOperatorsVisible;
        [DataMember] protected bool _isCompletedVisible;
        [DataMember] protected bool _isOnlyTodayVisible;
        [DataMember] protected bool _isOldCompletedVisible;
        [DataMember] protected bool _isAscending;
        [DataMember] protected string _sortOrder;

        #endregion
        #region Properties

        /// <summary>
        /// The constructor is empty, so every switch starts false, OperatorId starts at 0 and
        /// SortOrder starts as null.
        /// </summary>
        public TaskListSettings()
        {
        }

        public int OperatorId
        {
            get
            {
                return _operatorId;
            }
            set
            {
                if (value != _operatorId)
                {
                    _operatorId = value;
                    NotifyPropertyChanged("OperatorId");
                }
            }
        }

        public bool IsAllOperatorsVisible
        {
            get
            {
                return _isAllOperatorsVisible;
            }
            set
            {
                if (value != _isAllOperatorsVisible)
                {
                    _isAllOperatorsVisible = value;
                    NotifyPropertyChanged("IsAllOperatorsVisible");
                }
            }
        }

        /// <summary>
        /// Independent of IsOldCompletedVisible; each flag is stored exactly as given.
        /// </summary>
        public bool IsCompletedVisible
        {
            get
            {
                return _isCompletedVisible;
            }
            set
            {
                if (value != _isCompletedVisible)
                {
                    _isCompletedVisible = value;
                    NotifyPropertyChanged("IsCompletedVisible");
                }
            }
        }

        public bool IsOnlyTodayVisible
        {
            get
            {
                return _isOnlyTodayVisible;
            }
            set
            {
                // Independent of the other switches; turning it on does not change them.
                if (value != _isOnlyTodayVisible)
                {
                    _isOnlyTodayVisible = value;
                    NotifyPropertyChanged("IsOnlyTodayVisible");
                }
            }
        }

        public bool IsOldCompletedVisible
        {
            get
            {
                return _isOldCompletedVisible;
            }
            set
            {
                if (value != _isOldCompletedVisible)
                {
                    _isOldCompletedVisible = value;
                    NotifyPropertyChanged("IsOldCompletedVisible");
                }
            }
        }

        /// <summary>
        /// Starts false, which means descending if read as a direction; it relates to SortOrder by
        /// name only, with no link in code.
        /// </summary>
        public bool IsAscending
        {
            get
            {
                return _isAscending;
            }
            set
            {
                if (value != _isAscending)
                {
                    _isAscending = value;
                    NotifyPropertyChanged("IsAscending");
                }
            }
        }

        public string SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                // Strings compare by value, so assigning an equal string raises no notification,
                // while null and "" count as different.
                if (value != _sortOrder)
                {
                    _sortOrder = value;
                    NotifyPropertyChanged("SortOrder");
                }
            }
        }
        #endregion Properties
    }
}
