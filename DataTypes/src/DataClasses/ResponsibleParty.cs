/*
 * Holds one responsible party as a data-contract entity whose scalar properties map to columns of
 * the "ResParty" table, and raises property-change notifications as values are edited. Most
 * setters compare the new value with the stored field and notify only on a real change. Several
 * also notify the read-only values derived from them (ListName, SSNMasked, RelationshipName) so
 * bound views refresh those too. The contact, insurance-plan and Address members are created on
 * first read, and edits inside the Address are forwarded as a change of the Address property.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Annotations;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Helpers;
using Dorvolor.DataTypes.Interfaces;

namespace Dorvolor.DataTypes.DataClasses
{
	[DataContract]
	[KnownType(typeof(InsurancePlan))]
	[TableMapping("ResParty")]
	public class ResponsibleParty : System.ComponentModel.INotifyPropertyChanged, IContactDetails
	{
		private List<ContactDetail> _contactDetails;
		private List<InsurancePlan> _insurancePlanLinks;
		private string _firstName;
		private string _lastName;
		private string _middleInitial;
		private string _title;
		private string _greeting;
		private string _userDefTextValue;
		private string _SSN;
		private string _relationshipName;
		private int _statementFilterId;
		private Address _address;
		private EmployerSmall _employer;
		private int? _lateFeeId;
		private ResPartyUserDef1 _resPartyUserDef1;
		private int _patientRelationshipId;

		/// <summary>
		/// <para>This is just a convenience accessor. If <see cref="Employer"/> is null, the value of this property is 0</para>
		/// <para>Otherwise, the value of this property is the value of <see cref="Employer.Id"/></para>
		/// </summary>
		public int EmployerId
		{
			get { return Employer != null ? Employer.Id : 0; }
		}

		/// <summary>
		/// <see cref="FirstName"/> + <see cref="LastName"/>
		/// </summary>
		public string ListName
		{
			get
			{
				// Each present part is followed by a space, and Trim drops the last one: FirstName
				// "Ann", LastName blank, RelationshipName "Self" gives "Ann (Self)". With all
				// three blank the result is an empty string.
				var temp = string.Empty;

				if (!string.IsNullOrWhiteSpace(FirstName))
				{
					temp = temp + FirstName + " ";
				}

				if (!string.IsNullOrWhiteSpace(LastName))
				{
					temp = temp + LastName + " ";
				}

				if (!string.IsNullOrWhiteSpace(RelationshipName))
				{
					temp += string.Format("({0})", RelationshipName);
				}

				return temp.Trim();
			}
		}

		public string SSNMasked
		{
			get
			{
				// Keeps only the last four characters of whatever is stored, so "123456789" and
				// "123-45-6789" both become "XXX-XX-6789". A null value, or one shorter than four
				// characters, gives an empty string.
				return string.IsNullOrEmpty(_SSN) || _SSN.Length < 4 ? string.Empty : "XXX-XX-" + _SSN.Substring((_SSN.Length - 4), 4);
			}
		}

		[DataMember]
		public List<ContactDetail> ContactDetails
		{
			// The getter never returns null: even after null is assigned, the next read stores and
			// returns a new empty list.
			get { return _contactDetails ?? (_contactDetails = new List<ContactDetail>()); }
			set
			{
				if (value != _contactDetails)
				{
					_contactDetails = value;
					NotifyPropertyChanged("ContactDetails");
				}
			}
		}

		[DataMember]
		public List<InsurancePlan> InsurancePlanLinks
		{
			get { return _insurancePlanLinks ?? (_insurancePlanLinks = new List<InsurancePlan>()); }
			set
			{
				// There is no equality check here, so assigning the same list still raises a
				// notification.
				_insurancePlanLinks = value;
				NotifyPropertyChanged("InsurancePlanLinks");
			}
		}

		[DataMember]
		[FieldMapping("rpUserDefText1", SqlDbType.NVarChar)]
		public string UserDefTextValue
		{
			get { return _userDefTextValue; }
			set
			{
				if (value != _userDefTextValue)
				{
					_userDefTextValue = value;
					NotifyPropertyChanged("UserDefTextValue");
				}
			}
		}

		[DataMember]
		[FieldMapping("rpGreeting", SqlDbType.NVarChar)]
		public string Greeting
		{
			get { return _greeting; }
			set
			{
				if (value != _greeting)
				{
					_greeting = value;
					NotifyPropertyChanged("Greeting");
				}
			}
		}

		[DataMember]
		[FieldMapping("rpTitle", SqlDbType.NVarChar)]
		public string Title
		{
			get { return _title; }
			set
			{
				if (value != _title)
				{
					_title = value;
					NotifyPropertyChanged("Title");
				}
			}
		}

		[DataMember]
		[FieldMapping("rpFirstName", SqlDbType.NVarChar)]
		public string FirstName
		{
			get { return _firstName; }
			set
			{
				if (value != _firstName)
				{
					_firstName = value;
					NotifyPropertyChanged("FirstName");
					// ListName is built from FirstName, so its listeners are told as well; the
					// lambda form passes the member name through the expression overload below.
					NotifyPropertyChanged(() => ListName);
				}
			}
		}

		[DataMember]
		[FieldMapping("rpLastName", SqlDbType.NVarChar)]
		public string LastName
		{
			get { return _lastName; }
			set
			{
				if (value != _lastName)
				{
					_lastName = value;
					NotifyPropertyChanged("LastName");
					NotifyPropertyChanged(() => ListName);
				}
			}
		}

		[DataMember]
		[FieldMapping("rpMiddleInitial", SqlDbType.NVarChar)]
		public string MiddleInitial
		{
			get { return _middleInitial; }
			set
			{
				if (value != _middleInitial)
				{
					_middleInitial = value;
					NotifyPropertyChanged("MiddleInitial");
				}
			}
		}

		/// <summary>
		/// Read-only.
		/// </summary>
		[DataMember]
		public string FullName
		{
			// Recomputed from the backing fields on every read. The empty private setter gives
			// data-contract deserialization something to assign, and anything assigned is
			// discarded.
			get { return NameHelper.UpdateName(_title, _firstName, _middleInitial, _lastName); }
			private set { }
		}

		[DataMember]
		[FieldMapping("rpSocialSecurity", SqlDbType.NVarChar)]
		public string SSN
		{
			get { return _SSN; }
			set
			{
				if (value != _SSN)
				{
					_SSN = value;
					NotifyPropertyChanged("SSN");
					// SSNMasked is derived from the same field, so it is notified alongside SSN.
					NotifyPropertyChanged("SSNMasked");
				}
			}
		}

		public string RelationshipName
		{
			get { return _relationshipName; }
			set
			{
				// Unlike most setters, this one assigns and notifies unconditionally, and also
				// refreshes ListName, which shows the relationship in parentheses.
				_relationshipName = value;
				NotifyPropertyChanged(() => RelationshipName);
				NotifyPropertyChanged(() => ListName);
			}
		}

		[DataMember]
		[FieldMapping("rpSendBills", SqlDbType.Int)]
		public int StatementFilterId
		{
			get { return _statementFilterId; }
			set
			{
				if (value != _statementFilterId)
				{
					_statementFilterId = value;
					NotifyPropertyChanged("StatementFilterId");
				}
			}
		}

		[DataMember]
		[PrimaryKey("rpid")]
		public int Id { get; set; }

		/// <summary>
		/// OpId of the user that added this record.
		/// </summary>
		[DataMember]
		[FieldMapping("rpOPidEntry", SqlDbType.Int)]
		public int OperatoryIdEntry { get; set; }

		/// <summary>
		/// OpId of the last user to change this record.
		/// </summary>
		[DataMember]
		[FieldMapping("rpOPidChange", SqlDbType.Int)]
		public int OperatoryIdChange { get; set; }

		[DataMember]
		public int PatientRelationshipId
		{
			get { return _patientRelationshipId; }
			set
			{
				_patientRelationshipId = value;
				NotifyPropertyChanged(() => PatientRelationshipId);
				// Listeners are told RelationshipName may have changed, but the stored
				// _relationshipName itself is not touched here.
				NotifyPropertyChanged(() => RelationshipName);
			}
		}

		[DataMember]
		public Address Address
		{
			get
			{
				// The first read creates an Address and subscribes to its AddressChanged event, so
				// edits inside it reach this object's listeners.
				if (_address != null) return _address;
				_address = new Address();
				_address.AddressChanged += address_PropertyChanged;
				return _address;
			}
			set
			{
				if (value == _address) return;

				// Unhooking the old Address stops its later edits from raising changes on this
				// party. Assigning null is allowed, and the next read then creates a fresh
				// Address.
				if (_address != null)
				{
					_address.AddressChanged -= address_PropertyChanged;
				}

				_address = value;
				if (_address != null)
				{
					_address.AddressChanged += address_PropertyChanged;
				}
				NotifyPropertyChanged("Address");
			}
		}

		/// <summary>
		/// Date the user entered this record.
		/// </summary>
		[DataMember]
		[FieldMapping("rpOpEntryDate", SqlDbType.DateTime)]
		public DateTime OperatoryEntryDate { get; set; }

		/// <summary>
		/// Date that this record was last changed.
		/// </summary>
		[DataMember]
		[FieldMapping("rpOpChangeDate", SqlDbType.DateTime)]
		public DateTime OperatoryChangeDate { get; set; }

		[DataMember]
		[ForeignKey("rpEMid")]
		public EmployerSmall Employer
		{
			get { return _employer; }
			set
			{
				if (value != _employer)
				{
					_employer = value;
					NotifyPropertyChanged("Employer");
				}
			}
		}

		[DataMember]
		[FieldMapping("rpLfid", SqlDbType.Int)]
		public int? LateFeeId
		{
			get { return _lateFeeId; }
			set
			{
				if (value != _lateFeeId)
				{
					_lateFeeId = value;
					NotifyPropertyChanged("LateFeeId");
				}
			}
		}

		[DataMember]
		[ForeignKey("rpRPUD1id")]
		public ResPartyUserDef1 ResPartyUserDef1
		{
			get { return _resPartyUserDef1; }
			set
			{
				if (value != _resPartyUserDef1)
				{
					_resPartyUserDef1 = value;
					NotifyPropertyChanged("ResPartyUserDef1");
				}
			}
		}

		/// <summary>
		/// Forwards any change inside the current Address as a change of the whole Address
		/// property.
		/// </summary>
		private void address_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			NotifyPropertyChanged("Address");
		}

		#region Equals, INotifyPropertyChanged

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			var otherContact = obj as ResponsibleParty;

			if (otherContact == null)
			{
				return false;
			}

			// Only these six members take part. Names are compared through the computed FullName,
			// so Id, SSN, contacts and plans are ignored. The static Equals call for
			// ResPartyUserDef1 treats two nulls as equal and otherwise defers to that type's
			// Equals.
			return Address == otherContact.Address &&
				FullName == otherContact.FullName &&
				Employer == otherContact.Employer &&
				Greeting == otherContact.Greeting &&
				Equals(ResPartyUserDef1, otherContact.ResPartyUserDef1) &&
				UserDefTextValue == otherContact.UserDefTextValue;
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		public virtual void NotifyPropertyChanged([NotNull] string propertyName)
		{
			// Copying the delegate to a local prevents a null call if the last subscriber detaches
			// between the check and the invocation.
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}

		[NotifyPropertyChangedInvocator]
		public virtual void NotifyPropertyChanged<T>([NotNull] Expression<Func<T>> expression)
		{
			// Only a member-access lambda such as () => ListName yields a name. Any other
			// expression shape returns without raising a notification.
			var body = expression.Body as MemberExpression;

			if (body == null)
				return;

			NotifyPropertyChanged(body.Member.Name);
		}

		#endregion
	}
}
