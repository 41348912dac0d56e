/*
 * Extends the base patient record with address, contact, family, school, referral, professional
 * and third-party fields, mapped to the "Patient" table and serialized as data contract members.
 * Most setters raise change notifications through NotifyPropertyChanged. For Address and Family
 * the class also subscribes to the child object's own change event, so edits made inside those
 * objects surface as a change of the whole property on this patient. Those two setters detach the
 * handler from the old object before attaching it to the new one. Equality adds an Address
 * comparison to the base equality.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;

using Dorvolor.DataTypes.DataModel;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes.DataClasses
{
    [TableMapping("Patient")]
    [DataContract]
    public class PatientInfo : Dorvolor.DataTypes.Patient, Dorvolor.DataTypes.Interfaces.IContactDetails, Dorvolor.DataTypes.Interfaces.IReferrers, Dorvolor.DataTypes.Interfaces.IProfessionalsSmall, Dorvolor.DataTypes.Interfaces.IFingerprintUser
    {
        #region Private Fields

        /// <summary>
        /// Keep assignments going through the Address setter so the AddressChanged subscription
        /// stays matched to the object actually held here.
        /// </summary>
        private Address _address;        
        private List<ContactDetail> _contactDetails;
        private Family _family;
        private bool _hasStoredFingerprint;
        private int? _orthoBancCredentialId;
        private string _orthoBancReferenceNumber;
        private List<ProfessionalSmall> _professionals;
        private List<Referrer> _referrers;        
        private SchoolSmall _school;

        #endregion

        #region Public Properties

        [DataMember]
        public Address Address
        {
            get { return _address; }
            set
            {
                // Assigning the value already held does nothing, which avoids a second
                // subscription and a change notification for a change that did not happen.
                if (value != _address)
                {
                    if (_address != null)
                    {
                        // Removing the handler from the outgoing address stops its later edits
                        // from being reported as changes to this patient; removal with a new
                        // delegate works because delegates compare by target and method.
                        _address.AddressChanged -= new PropertyChangedEventHandler(address_PropertyChanged);
                    }
                    _address = value;
                    if (_address != null)
                    {
                        _address.AddressChanged += new PropertyChangedEventHandler(address_PropertyChanged);
                    }
                    NotifyPropertyChanged("Address");
                }
            }
        }

        [DataMember]
        public List<ContactDetail> ContactDetails
        {
            get { return _contactDetails; }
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
        [ForeignKey("paFAid")]
        public Family Family
        {
            get { return _family; }
            set 
            {
                // The object casts force a reference comparison, so any equality operator defined
                // on Family is not used here and only assigning the same instance counts as no
                // change.
                if ((object)value != (object)_family)
                {
                    if (_family != null)
                    {
                        _family.PropertyChanged -= new PropertyChangedEventHandler(family_PropertyChanged);
                    }
                    _family = value;
                    if (_family != null)
                    {
                        _family.PropertyChanged += new PropertyChangedEventHandler(family_PropertyChanged);
                    }
                    NotifyPropertyChanged("Family");
                }
            }
        }

        [DataMember]
        [FieldMapping("paHasFingerprintStored", SqlDbType.Bit, true)]
        public bool HasStoredFingerprint
        {
            get { return _hasStoredFingerprint; }
            set
            {
                // Unlike the reference-checked setters above, this raises a notification on every
                // assignment, even when the value is unchanged.
                _hasStoredFingerprint = value;
                NotifyPropertyChanged("HasStoredFingerprint");
            }
        }

        [DataMember]
        [ForeignKey("paIVid",SqlDbType.Int)]
        public InvisalignPatient InvisalignPatient { get; set; }

        [DataMember]
        [FieldMapping("paOBCid",System.Data.SqlDbType.Int)]
        public int? OrthoBancCredentialId
        {
            get { return _orthoBancCredentialId; }
            set
            {
                _orthoBancCredentialId = value;
                NotifyPropertyChanged("OrthoBancCredentialId");
            }
        }

        [DataMember]
        [FieldMapping("paOBRefNo", System.Data.SqlDbType.NVarChar, true)]
        public string OrthoBancReferenceNumber
        {
            get { return _orthoBancReferenceNumber; }
            set
            {
                _orthoBancReferenceNumber = value;
                NotifyPropertyChanged("OrthoBancReferenceNumber");
            }
        }

        [DataMember]
        public List<ProfessionalSmall> Professionals
        {
            get { return _professionals; }
            set 
            {
                // Only the list reference is compared; adding or removing items in the existing
                // list raises no notification.
                if (_professionals != value)
                {
                    _professionals = value;
                    NotifyPropertyChanged("Professionals");
                }
            }
        }

        [DataMember]
        public List<Referrer> Referrers
        {
            get { return _referrers; }
            set 
            {
                if (_referrers != value)
                {
                    _referrers = value;
                    NotifyPropertyChanged("Referrers");
                }
            }
        }

        [DataMember]
        [ForeignKey("paSLid")]
        public SchoolSmall School
        {
            get { return _school; }
            set 
            {
                // No handler is attached to the school, so edits inside the SchoolSmall object are
                // not forwarded as a School change.
                if ((object)value != (object)_school)
                {
                    _school = value;
                    NotifyPropertyChanged("School");
                }                
            }
        }

        #endregion

        #region Interface Implementations

        //object equality check
        public override bool Equals(object obj)
        {
            // A null argument or one that is not a PatientInfo is never equal.
            if (obj == null)
                return false;
            PatientInfo pd = obj as PatientInfo;
            if ((Object)pd == null)
                return false;

            // Both the base comparison and the Address comparison must hold; Address is compared
            // with its == operator, so two patients with null addresses pass that part.
            return base.Equals(pd) && this.Address == pd.Address;
        }

        #endregion

        #region Event Handler methods

        /// <summary>
        /// The event arguments are ignored, so a change to any member of the address is reported
        /// only as "Address".
        /// </summary>
        void address_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("Address");
        }

        /// <summary>
        /// Likewise, a change to any Family property is reported only as "Family".
        /// </summary>
        void family_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("Family");
        }
        #endregion
    }
}
