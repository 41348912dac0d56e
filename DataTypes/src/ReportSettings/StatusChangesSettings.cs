/*
 * Adds two lists of status ids, current and former, to the doctor/office date-range settings. Both
 * start empty, and each notifies only when a different list object is assigned; changing items
 * inside a list raises nothing.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataModel;
using System.Runtime.Serialization;
using System.Data.Entity;
using System.Data.Objects;

namespace Dorvolor.DataTypes.ReportSettings
{
[Serializable]
[DataContract]
public class StatusChangesSettings : DoctorOfficeTwoDatesSettings
	{
        [DataMember]
        protected List<int> _status;
        [DataMember]
        protected List<int> _oldStatus;

		public StatusChangesSettings()
			: base()
		{
			_status = new List<int>();
			_oldStatus = new List<int>();
		}

        public List<int> Status
		{
            get
            {
                // Recreated on read when null, since deserialization that skips the constructor
                // can leave it unset.
                if( _status == null )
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
        public List<int> OldStatus
		{
            get
            {
                if( _oldStatus == null )
                {
                    _oldStatus = new List<int>();
                }
                return _oldStatus;
            }
			set
			{
                if (value != _oldStatus)
				{
                    _oldStatus = value;
					NotifyPropertyChanged("OldStatus");
				}
			}
		}
	}
}
