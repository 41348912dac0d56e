/*
 * A serializable, customer-owned message set that holds optional phone, email and SMS editable
 * messages. It routes reads and writes to the one that matches a message type. Dirty combines the
 * child flags, ClearDirtyFlag resets them, and a subgroup-table change marks only the phone
 * message dirty.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Enumerations;

namespace Dorvolor.DataTypes.DataClasses {
	/// <summary>
	/// Registers the three message types with the data contract serializer for this contract.
	/// </summary>
	[KnownType(typeof(EditableEmailMessage))]
	[KnownType(typeof(EditablePhoneMessage))]
	[KnownType(typeof(EditableSmsMessage))]
	[DataContract]
	public class NamedMessage : INotifyPropertyChanged {
		private string _name;

		private int _subgroupTable;

		/// <summary>
		/// True when any present child is dirty; null children count as clean.
		/// </summary>
		public bool Dirty {
			get {
				return (EditablePhoneReminder != null && EditablePhoneReminder.Dirty)
					   || (EditableEmailReminder != null && EditableEmailReminder.Dirty)
					   || (EditableSmsReminder != null && EditableSmsReminder.Dirty);
			}
		}

		[DataMember]
		public string Name {
			get {
				return _name;
			}

			set {
				_name = value;

				RaisePropertyChanged("Name");
			}
		}

		[DataMember]
		public int CustomerId { get; set; }

		[DataMember]
		public int Id { get; set; }

		[DataMember]
		public EditableEmailMessage EditableEmailReminder { get; set; }

		[DataMember]
		public EditablePhoneMessage EditablePhoneReminder { get; set; }

		[DataMember]
		public EditableSmsMessage EditableSmsReminder { get; set; }

		[DataMember]
		public ReportTableType SubgroupTable {
			get {
				// A stored zero, such as on a fresh instance, reads back as Patient. Any other
				// stored number is returned cast as is.
				return ((ReportTableType)_subgroupTable) == 0
						   ? ReportTableType.Patient
						   : (ReportTableType)_subgroupTable;
			}

			set {
				// Assigning the stored number again returns early, so nothing is flagged. A real
				// change flags only the phone message, and only if it exists.
				if((int)value == _subgroupTable)
					return;

				_subgroupTable = (int)value;

				if(EditablePhoneReminder != null)
					EditablePhoneReminder.Dirty = true;
			}
		}

		public void ClearDirtyFlag() {
			if(EditablePhoneReminder != null)
				EditablePhoneReminder.Dirty = false;

			if(EditableEmailReminder != null)
				EditableEmailReminder.Dirty = false;

			if(EditableSmsReminder != null)
				EditableSmsReminder.Dirty = false;
		}

		/// <summary>
		/// Returns an empty string for None, an unmatched type, or a null holder. Phone and
		/// AnsweringMachine both read from the phone message.
		/// </summary>
		public string GetMessage(MessageTypeEnum messageType) {
			var message = string.Empty;

			switch(messageType) {
				case MessageTypeEnum.Phone:
					if(EditablePhoneReminder != null)
						message = EditablePhoneReminder.Message;
					break;
				case MessageTypeEnum.AnsweringMachine:
					if(EditablePhoneReminder != null)
						message = EditablePhoneReminder.AnsweringMachineMessage;
					break;
				case MessageTypeEnum.Text:
					if(EditableSmsReminder != null)
						message = EditableSmsReminder.Message;
					break;
				case MessageTypeEnum.Email:
					if(EditableEmailReminder != null)
						message = EditableEmailReminder.Message;
					break;
				case MessageTypeEnum.None:
					break;
			}
			return message;
		}

		/// <summary>
		/// Writes are dropped silently when the target message is null or the type is None.
		/// </summary>
		public void SetMessage(string message, MessageTypeEnum messageType) {
			switch(messageType) {
				case MessageTypeEnum.Phone:
					if(EditablePhoneReminder != null)
						EditablePhoneReminder.Message = message;
					break;
				case MessageTypeEnum.AnsweringMachine:
					if(EditablePhoneReminder != null)
						EditablePhoneReminder.AnsweringMachineMessage = message;
					break;
				case MessageTypeEnum.Text:
					if(EditableSmsReminder != null)
						EditableSmsReminder.Message = message;
					break;
				case MessageTypeEnum.Email:
					if(EditableEmailReminder != null)
						EditableEmailReminder.Message = message;
					break;
			}
		}

		#region INotifyPropertyChanged Implementation
		public event PropertyChangedEventHandler PropertyChanged;

		protected void RaisePropertyChanged(string name) {
			if(PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
		#endregion
	}
}
