/*
 * Holds a date-range report's filters as lists of adjustment, status, assistant and procedure ids.
 * Each is a notifying property that fires only when a different list object is assigned. Only
 * Status guards against null on read.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataModel;
using System.Runtime.Serialization;
using System.Data.Objects;
using System.Data.Entity;

namespace Dorvolor.DataTypes.ReportSettings
{
[Serializable]
[DataContract]
public class TCReport2390Settings : ReportWithTwoDatesSettings
	{
		[DataMember]
		 List<int> _adustmentId;
        [DataMember]
        protected List<int> _status;
        [DataMember]
        protected List<int> _assistants;
        [DataMember]
        protected List<int> _procedures;
		
		public TCReport2390Settings()
			: base()
		{
            // Procedures is not created here, so its getter returns null until a list is assigned.
            _adustmentId = new List<int>();
            _status = new List<int>();
            _assistants = new List<int>();
		}

        /// <summary>
        /// Changing items inside the returned list does not notify; only assigning a new list does.
        /// </summary>
        public List<int> AdjustmentId
		{
			get 
			{
                return _adustmentId;
			}
			set
			{
                if (value != _adustmentId)
				{
                    _adustmentId = value;
					NotifyPropertyChanged("AdjustmentId");
				}
			}
		}
        public List<int> Status
        {
            get
            {
                // Recreated on read when null, as deserialization that skips the constructor can
                // leave the field unset.
                if (_status == null)
                {
                    _status = new List<int>();
                }
                return _status;
            }
            set
            {
                if (value != _status)
                {
                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }
        public List<int> Assistants
        {
            get
            {
                // Has no null guard, so unlike Status this returns null if the field was never set
                // or null was assigned.
                return _assistants;
            }
            set
            {
                if (value != _assistants)
                {
                    _assistants = value;
                    NotifyPropertyChanged("Assistants");
                }
            }
        }
        public List<int> Procedures
        {
            get
            {
                return _procedures;
            }
            set
            {
                if (value != _procedures)
                {
                    _procedures = value;
                    NotifyPropertyChanged("Procedures");
                }
            }
        }
	}
}
