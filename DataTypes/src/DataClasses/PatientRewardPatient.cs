/*
 * A serializable reward-program snapshot for one patient: point balance, active-card flag, full
 * name and pending prize requests. Only the balance and the card flag raise property-change
 * events. Bindings to the name or the list are not refreshed when those are reassigned.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses {
	[DataContract]
	public class PatientRewardPatient : INotifyPropertyChanged {
		private int _currentPointBalance;

		private bool _doesPatientHaveActiveCard;

		[DataMember]
		public int CurrentPointBalance {
			get {
				return _currentPointBalance;
			}

			set {
				// Raises the event on every set, even when the value is unchanged.
				_currentPointBalance = value;
				RaisePropertyChanged("CurrentPointBalance");
			}
		}

		[DataMember]
		public bool DoesPatientHaveActiveCard {
			get {
				return _doesPatientHaveActiveCard;
			}

			set {
				_doesPatientHaveActiveCard = value;
				RaisePropertyChanged("DoesPatientHaveActiveCard");
			}
		}

		[DataMember]
		public string PatientFullName { get; set; }

		[DataMember]
		public List<PatientRewardTrackingItem> PendingPrizeRequests { get; set; }

		#region INotifyPropertyChanged Implementation
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected void RaisePropertyChanged(string name) {
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
		#endregion
	}
}
