/*
 * Adds a list of operator ids to the transaction-summary settings, inheriting that class's
 * report-number range, office, doctor, period flags and subtitle.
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
public class ReceiptsByDateSettings : TransactionSummarySettings
	{
		[DataMember]
		protected List<int> _operator;
		
		
		public ReceiptsByDateSettings() : base()
		{
		}
		public List<int> Operator
		{
            get
            {
                // Created on first read when null, so callers can add ids without a null check.
                // Adding to the returned list raises no notice.
                if( _operator == null )
                {
                    _operator = new List<int>();
                }
                return _operator;
            }
			set
			{
                if (value != _operator)
				{
                    _operator = value;
					NotifyPropertyChanged("Operator");
				}
			}
		}
	}
}
