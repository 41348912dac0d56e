/*
 * Tracks one treatment phase for a patient: its start date, expected and actual appliance-removal
 * dates and notes, raising PropertyChanged when any of these changes. The two month-count
 * properties have no storage of their own. Reading one counts calendar months between StartDate
 * and a removal date, and writing one turns a month count back into that removal date through the
 * date setter, which then raises the notifications. Equality compares the mapped values field by
 * field and leaves out HasData.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
[TableMapping("PhaseDates")]
[DataContract]
public class PatientPhase : INotifyPropertyChanged
{
    #region Fields
    [PrimaryKey("pdid")]
    [DataMember]
    public int Id { get; set; }

    [FieldMapping("pdPAid", SqlDbType.Int)]
    [DataMember]
    public int PatientId { get; set; }

    [ForeignKey("pdPHid")]
    [DataMember]
    public Phase Phase { get; set; }

    /// <summary>
    /// Protected backing field; a subclass that writes it directly skips the change notifications
    /// the setter raises.
    /// </summary>
    protected DateTime? _startDate;
    [DataMember]
    [FieldMapping("pdStartDate", SqlDbType.DateTime)]
    public DateTime? StartDate
    {
        get 
        {
            return _startDate;
        }
        set 
        {
            if (value != _startDate)
            {
                _startDate = value;
                NotifyPropertyChanged("StartDate");
                // Both month counts are measured from StartDate, so a new start date announces
                // both.
                NotifyPropertyChanged("ExpectedMonthsInTreatment");
                NotifyPropertyChanged("ActualMonthsInTreatment");

            }
         }
    }

    protected DateTime? _expectedApplianceRemoval;
    [DataMember]
    [FieldMapping("pdApplExpected", SqlDbType.DateTime)]
    public DateTime? ExpectedApplianceRemoval 
    {
        get 
        {
            return _expectedApplianceRemoval;
        }
        set 
        {
            if (value != _expectedApplianceRemoval)
            {
                _expectedApplianceRemoval = value;
                NotifyPropertyChanged("ExpectedApplianceRemoval");
                NotifyPropertyChanged("ExpectedMonthsInTreatment");
            }
        }
    }

    protected DateTime? _actualApplianceRemoval;
    [DataMember]
    [FieldMapping("pdApplActual", SqlDbType.DateTime)]
    public DateTime? ActualApplianceRemoval 
    { 
        get 
        {
            return _actualApplianceRemoval;
        }
        set 
        {
             if (value != _actualApplianceRemoval)
             {
                 _actualApplianceRemoval = value;
                 NotifyPropertyChanged("ActualApplianceRemoval");
                 NotifyPropertyChanged("ActualMonthsInTreatment");
             }
        }
    }

    /// <summary>
    /// Not mapped to a column, raises no notification and is left out of Equals.
    /// </summary>
    [DataMember]
    public bool HasData { get; set; }

	protected string _notes;
    [DataMember]
    [FieldMapping("pdNotes", SqlDbType.NVarChar)]
    public string Notes 
    {
        get { return _notes;}
        set
        {
            if(value != _notes)
            {
                _notes = value;
                NotifyPropertyChanged("Notes");
            }
        }
    }
    #endregion

    #region Methods
    public int? ExpectedMonthsInTreatment
    {
        get
        {
            // Null when either date is missing or the removal date falls before the start; a
            // removal in the same month as the start gives 0.
            if (ExpectedApplianceRemoval == null || StartDate == null || StartDate > ExpectedApplianceRemoval)
                return null;
            // Counts calendar months only and ignores the day: 31 January to 1 February of the
            // same year gives 1, and 15 November to 10 February of the next year gives 2 - 11 + 12
            // = 3.
            return ExpectedApplianceRemoval.Value.Month - StartDate.Value.Month +
                   12*(ExpectedApplianceRemoval.Value.Year - StartDate.Value.Year);
        }
        set
        {
            // Without a start date the assigned count is dropped silently.
            if (StartDate == null)
                return;
            // 0 clears the date, so setting 0 reads back as null, not 0. A negative count yields a
            // date before the start, which the getter also reports as null.
            if (value == 0 || value == null)
                ExpectedApplianceRemoval = null;
            else
                ExpectedApplianceRemoval = StartDate.Value.AddMonths(value.Value);
        }
    }

    public int? ActualMonthsInTreatment 
    {
        get
        {
            if (ActualApplianceRemoval == null || StartDate == null || StartDate > ActualApplianceRemoval)
                return null;
           return ActualApplianceRemoval.Value.Month - StartDate.Value.Month +
                 12*(ActualApplianceRemoval.Value.Year - StartDate.Value.Year);
        }
        set
        {
            if (StartDate == null)
                return;
            // Same rules as the expected count, but applied to ActualApplianceRemoval.
            if (value == 0 || value == null)
                ActualApplianceRemoval = null;
            else
                ActualApplianceRemoval = StartDate.Value.AddMonths(value.Value);
        }
    }
    #endregion

    #region Event Handlers

    public event PropertyChangedEventHandler PropertyChanged;

    public void NotifyPropertyChanged(string info)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(info));
    }

    #endregion
    #region Overloaded Methods

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        // The as cast accepts subclasses as well. Phase is compared with object.Equals, so two
        // null phases match.
        PatientPhase compareTo = obj as PatientPhase;
        if (compareTo == null)
            return false;
        else
            return (Id == compareTo.Id) && (PatientId == compareTo.PatientId) && object.Equals(Phase, compareTo.Phase)
                && (StartDate == compareTo.StartDate) && (ExpectedApplianceRemoval == compareTo.ExpectedApplianceRemoval)
                && (ActualApplianceRemoval == compareTo.ActualApplianceRemoval) && (Notes == compareTo.Notes);
    }

    #endregion
}
}
