/*
 * Holds the patient-row data shown for a family member, with change notification for data binding.
 * The name setters also announce FullName, because FullName has no field of its own and is rebuilt
 * from the four name fields on every read. Most properties map to columns and notify only when the
 * value really changes, while the next-appointment, next-procedure and origin ids carry only
 * DataMember and notify on every assignment. Equality and hashing use just Id and FamilyId, so two
 * instances with different names or dates can still be equal.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
[DataContract]
[TableMapping("Patient")]
public class PatientMemberDetail : INotifyPropertyChanged
{
    /// <summary>
    /// Backing fields for the notifying properties; FullName reads the four name fields directly
    /// instead of going through their getters.
    /// </summary>
    private DateTime? _birthdate;
    private string _firstName;
    private string _gender;
    private string _lastName;
    private string _middleInitial;
    private DateTime _nextAppointmentDateTime;
    private int _nextAppointmentId;
    private int _nextProcedureId;
    private int _officeId;
    private int? _originalFamilyMemberDetailId;
    private int? _originatedPatientId;
    private int _orthodontistId;
    private int _phaseId;
    private int _statusId;
    private string _title;

    #region Patient, or Patient2Patient Table Fields

    /// <summary>
    /// Id raises no notification, yet it feeds Equals and GetHashCode, so changing it moves the
    /// object's hash while it sits in a hashed collection.
    /// </summary>
    [DataMember]
    [PrimaryKey("paid")]
    public int Id { get; set; }

    [DataMember]
    [FieldMapping("paTitle", SqlDbType.NVarChar, true)]
    public string Title
    {
        get { return _title; }

        set
        {
            // String != compares text rather than references, so assigning identical text raises
            // neither event.
            if (value != _title)
            {
                _title = value;
                NotifyPropertyChanged("Title");
                // FullName has no setter, so raising its name here is the only way bound views
                // learn that the composed name changed.
                NotifyPropertyChanged("FullName");
            }
        }
    }

    [DataMember]
    [FieldMapping("paFirstName", SqlDbType.NVarChar, true)]
    public string FirstName
    {
        get { return _firstName; }

        set
        {
            if (value != _firstName)
            {
                _firstName = value;
                NotifyPropertyChanged("FirstName");
                NotifyPropertyChanged("FullName");
            }
        }
    }

    [DataMember]
    [FieldMapping("paMiddleInitial", SqlDbType.NVarChar, true)]
    public string MiddleInitial
    {
        get { return _middleInitial; }

        set
        {
            if (value != _middleInitial)
            {
                _middleInitial = value;
                NotifyPropertyChanged("MiddleInitial");
                NotifyPropertyChanged("FullName");
            }
        }
    }

    [DataMember]
    [FieldMapping("paLastName", SqlDbType.NVarChar, true)]
    public string LastName
    {
        get { return _lastName; }
        set
        {
            if (value != _lastName)
            {
                _lastName = value;
                NotifyPropertyChanged("LastName");
                NotifyPropertyChanged("FullName");
            }
        }
    }

    [DataMember]
    [FieldMapping("paFAid", SqlDbType.Int)]
    public int? FamilyId { get; set; }

    [DataMember]
    [FieldMapping("paBirthdate", SqlDbType.NVarChar, true)]
    public DateTime? Birthdate
    {
        get { return _birthdate; }
        set
        {
            // Nullable comparison treats null and null as equal but null and a date as different,
            // so clearing a set date still raises the event.
            if (value != _birthdate)
            {
                _birthdate = value;
                NotifyPropertyChanged("Birthdate");
            }
        }
    }

    [DataMember]
    [FieldMapping("paPHid", SqlDbType.Int, KeyNullValue = 0)]
    public int PhaseId
    {
        get { return _phaseId; }
        set
        {
            if (value != _phaseId)
            {
                _phaseId = value;
                NotifyPropertyChanged("PhaseId");
            }
        }
    }

    [DataMember]
    [FieldMapping("paOFid", SqlDbType.Int, KeyNullValue = 0)]
    public int OfficeId
    {
        get { return _officeId; }
        set
        {
            if (value != _officeId)
            {
                _officeId = value;
                NotifyPropertyChanged("OfficeId");
            }
        }
    }

    [DataMember]
    [FieldMapping("paORid", SqlDbType.Int, KeyNullValue = 0)]
    public int OrthodontistId
    {
        get { return _orthodontistId; }
        set
        {
            if (value != _orthodontistId)
            {
                _orthodontistId = value;
                NotifyPropertyChanged("OrthodontistId");
            }
        }
    }

    [DataMember]
    [FieldMapping("paSTid", SqlDbType.Int, KeyNullValue = 0)]
    public int StatusId
    {
        get { return _statusId; }
        set
        {
            if (value != _statusId)
            {
                _statusId = value;
                NotifyPropertyChanged("StatusId");
            }
        }
    }

    [DataMember]
    [FieldMapping("paGender", SqlDbType.NVarChar, true)]
    public string Gender
    {
        get { return _gender; }
        set
        {
            if (value != _gender)
            {
                _gender = value;
                NotifyPropertyChanged("Gender");
            }
        }
    }

    [DataMember]
    public int NextAppointmentId
    {
        get { return _nextAppointmentId; }
        set
        {
            // No equality check here, so every assignment notifies, even one that repeats the
            // current value; the same holds for the next four properties.
            _nextAppointmentId = value;
            NotifyPropertyChanged("NextAppointmentId");
        }
    }

    [DataMember]
    public DateTime NextAppointmentDateTime
    {
        get { return _nextAppointmentDateTime; }
        set
        {
            _nextAppointmentDateTime = value;
            NotifyPropertyChanged("NextAppointmentDateTime");
        }
    }

    [DataMember]
    public int NextProcedureId
    {
        get { return _nextProcedureId; }
        set
        {
            _nextProcedureId = value;
            NotifyPropertyChanged("NextProcedureId");
        }
    }

    [DataMember]
    public int? OriginatedPatientId
    {
        get { return _originatedPatientId; }
        set
        {
            _originatedPatientId = value;
            NotifyPropertyChanged("OriginatedPatientId");
        }
    }

    [DataMember]
    public int? OriginalFamilyMemberDetailId
    {
        get { return _originalFamilyMemberDetailId; }
        set
        {
            _originalFamilyMemberDetailId = value;
            NotifyPropertyChanged("OriginalFamilyMemberDetailId");
        }
    }
    #endregion

    #region Full Name
    public string FullName
    {
        get
        {
            // Trims each part, skips null or blank ones and adds a space after every kept part
            // except the last name. Example: Title "Dr ", FirstName "Ann", MiddleInitial null and
            // LastName "Lee" give "Dr Ann Lee". If LastName is blank, FirstName "Ann" alone gives
            // "Ann " with its trailing space, and all four blank give "".
            string fullName = "";
            if (_title != null && _title.Trim() != "")
                fullName += _title.Trim() + " ";
            if (_firstName != null && _firstName.Trim() != "")
                fullName += _firstName.Trim() + " ";
            if (_middleInitial != null && _middleInitial.Trim() != "")
                fullName += _middleInitial.Trim() + " ";
            if (_lastName != null && _lastName.Trim() != "")
                fullName += _lastName.Trim();
            return fullName;
        }
    }
    #endregion

    #region Property Changed Logic

    public event PropertyChangedEventHandler PropertyChanged;

    public override bool Equals(object obj) {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires the exact same runtime type, so subclass instances never compare equal to this
        // class.
        return obj.GetType() == GetType() && Equals((PatientMemberDetail) obj);
    }

    public override int GetHashCode() {
        // A null FamilyId hashes as 0. Example: Id 5 and FamilyId 2 give 1985 ^ 2 = 1987.
        return (Id*397) ^ FamilyId.GetHashCode();
    }

    public void NotifyPropertyChanged(string info) {
        // Copies the delegate locally so an unsubscribe between the null check and the call cannot
        // leave a null invocation.
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null) handler(this, new PropertyChangedEventArgs(info));
    }

    protected bool Equals(PatientMemberDetail other) {
        // Nullable == treats two null FamilyIds as equal; other must be non-null, which the object
        // overload ensures.
        return Id == other.Id && FamilyId == other.FamilyId;
    }

    #endregion
}
}
