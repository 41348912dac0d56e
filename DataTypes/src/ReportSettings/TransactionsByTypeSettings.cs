/*
 * Adds a list of transaction type views to the doctor/office date-range settings. The list starts
 * empty and notifies only when another list is assigned.
 */
using System;
using System.Collections.Generic;
using Dorvolor.DataTypes.DataModel;
using System.Data.Objects;
using System.Runtime.Serialization;
using System.Data.Entity;

namespace Dorvolor.DataTypes.ReportSettings
{
	[Serializable]
	[DataContract]
	public class TransactionsByTypeSettings : DoctorOfficeTwoDatesSettings
	{
		[DataMember]
		private List<TranzactionTypeView> _transactionTypes;
		 

		public TransactionsByTypeSettings()
		{
			_transactionTypes = new List<TranzactionTypeView>();
		}

		public List<TranzactionTypeView> TransactionTypes
		{
			// Has no null guard, so this returns null if null was assigned or the field was never
			// set.
			get { return _transactionTypes; }
			set
			{
				if (value != _transactionTypes)
				{
					_transactionTypes = value;
					NotifyPropertyChanged("TransactionTypes");
				}
			}
		}
	}
}
