/*
 * Supplies the concrete TxChart2 row types for correspondence history, notepad, treatment sequence
 * checklist and treatment sequence procedure. Each one stores its data in plain auto-properties
 * and leaves the Setup and Cleanup hooks of its row interface empty. Each also offers a static
 * Clone that copies an interface instance's values onto a caller-supplied target. Every class has
 * NotifyPropertyChanged, but no property setter calls it, so change events fire only when outside
 * code invokes it.
 */
using System;
using System.ComponentModel;

namespace Dorvolor.DataTypes.TxChart2
{
  public class DataRowCorrespondenceHistory : IRowCorrespondenceHistory
  {
    #region IRow Members

    public int Id { get; set; }

    public TxChartDataType DataType { get; set; }

    public bool IsDisplayed { get; set; }

    /// <summary>
    /// Does nothing with the control it is given; Cleanup is likewise empty.
    /// </summary>
    public void Setup(object txChartControl)
    {
    }

    public void Cleanup()
    {
    }

    /// <summary>
    /// ColHeading is a plain flag here, and no member of this class reads it.
    /// </summary>
    public bool ColHeading { get; set; }

    #endregion

    #region IRowCorrespondenceHistory

    public int StylePosition { get; set; }

    public string DocumentName { get; set; }

    public DateTime Date { get; set; }

    public string FileType { get; set; }

    public int HcId { get; set; }

    public string CategoryName { get; set; }

    public string OperatorName { get; set; }

    /// <summary>
    /// Copies values field by field onto clone and returns that same object, so callers can pass a
    /// fresh instance and use the result directly. StylePosition and ColHeading are not copied, and
    /// a null source or clone throws NullReferenceException.
    /// </summary>
    public static IRowCorrespondenceHistory Clone(IRowCorrespondenceHistory source, IRowCorrespondenceHistory clone)
    {
      clone.DataType = source.DataType;
      clone.Date = source.Date;
      clone.DocumentName = source.DocumentName;
      clone.FileType = source.FileType;
      clone.IsDisplayed = source.IsDisplayed;
      clone.Id = source.Id;
      clone.HcId = source.HcId;
      clone.CategoryName = source.CategoryName;
      clone.OperatorName = source.OperatorName;
      
      return clone;
    }

    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raises the event only when a handler is attached; nothing in this class calls it.
    /// </summary>
    public void NotifyPropertyChanged(String info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }

    #endregion
  }

  public class DataRowNotepad : IRowNotepad
  {
    #region IRow members

    public int Id { get; set; }

    public TxChartDataType DataType { get; set; }

    public bool IsDisplayed { get; set; }

    public void Setup(object txChartControl)
    {
    }

    public void Cleanup()
    {
    }

    public bool ColHeading { get; set; }

    #endregion

    #region IRowNotepad members

    public int StylePosition { get; set; }
    
    public string RTF { get; set; }

    public DateTime Date { get; set; }

    public string CategoryName { get; set; }

    public int HcId { get; set; }

    public string OperatorName { get; set; }

    /// <summary>
    /// Has the same contract as the correspondence Clone: it copies the IRowNotepad values onto
    /// clone and returns it, again leaving StylePosition and ColHeading as they were.
    /// </summary>
    public static IRowNotepad Clone(IRowNotepad source, IRowNotepad clone)
    {
      clone.Id = source.Id;
      clone.DataType = source.DataType;
      clone.IsDisplayed = source.IsDisplayed;
      clone.RTF = source.RTF;
      clone.Date = source.Date;
      clone.CategoryName = source.CategoryName;
      clone.HcId = source.HcId;
      clone.OperatorName = source.OperatorName;
      
      return clone;
    }

    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;
    public void NotifyPropertyChanged(String info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }

    #endregion
  }

  public class DataRowTreatmentSequenceChecklist : IRowTreatmentSequenceChecklist
  {
    #region IRow members

    /// <summary>
    /// Every Clone copies Id, so a cloned row keeps its source's identity.
    /// </summary>
    public int Id { get; set; }

    public TxChartDataType DataType { get; set; }

    public bool IsDisplayed { get; set; }

    public void Setup(object txChartControl)
    {
    }

    public void Cleanup()
    {
    }

    public bool ColHeading { get; set; }

    #endregion

    #region IRowTreatmentSequenceChecklist

    public int StylePosition { get; set; }

    public string ChecklistDescription { get; set; }

    public int DaysOffset { get; set; }

    public int Order { get; set; }

    public string Note { get; set; }

    /// <summary>
    /// This is nullable, so an item with no kept date holds null, and Clone copies that null
    /// through unchanged.
    /// </summary>
    public DateTime? KeptDate { get; set; }

    public DateTime Date { get; set; }

    /// <summary>
    /// Copies the checklist values, including Order and DaysOffset, onto clone; StylePosition and
    /// ColHeading are left on clone as they were.
    /// </summary>
    public static IRowTreatmentSequenceChecklist Clone(IRowTreatmentSequenceChecklist source, IRowTreatmentSequenceChecklist clone)
    {
      clone.DataType = source.DataType;
      clone.Date = source.Date;
      clone.ChecklistDescription = source.ChecklistDescription;
      clone.DaysOffset = source.DaysOffset;
      clone.IsDisplayed = source.IsDisplayed;
      clone.Id = source.Id;
      clone.Order = source.Order;
      clone.Note = source.Note;
      clone.KeptDate = source.KeptDate;

      return clone;
    }
    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;
    public void NotifyPropertyChanged(String info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }

    #endregion
  }

  public class DataRowTreatmentSequenceProcedure : IRowTreatmentSequenceProcedure
  {
    #region IRow members

    public int Id { get; set; }

    public TxChartDataType DataType { get; set; }

    public bool IsDisplayed { get; set; }

    public void Setup(object txChartControl)
    {
    }

    public void Cleanup()
    {
    }

    public bool ColHeading { get; set; }

    #endregion

    #region IRowTreatmentSequenceProcedure

    public int StylePosition { get; set; }

    public DateTime Date { get; set; }

    public string ProcedureDescription { get; set; }

    public int ProcedureId { get; set; }

    public int DaysOffset { get; set; }

    public int Order { get; set; }

    public string Note { get; set; }

    public DateTime? KeptDate { get; set; }

    /// <summary>
    /// Both colors travel with the row and are copied by Clone.
    /// </summary>
    public int ForeColor { get; set; }

    public int BackColor { get; set; }

    /// <summary>
    /// Copies every procedure value, including ProcedureId and both colors, onto clone and returns
    /// it; StylePosition and ColHeading are not copied.
    /// </summary>
    public static IRowTreatmentSequenceProcedure Clone(IRowTreatmentSequenceProcedure source, IRowTreatmentSequenceProcedure clone)
    {
      clone.DataType = source.DataType;
      clone.Date = source.Date;
      clone.ProcedureDescription = source.ProcedureDescription;
      clone.ProcedureId = source.ProcedureId;
      clone.DaysOffset = source.DaysOffset;
      clone.IsDisplayed = source.IsDisplayed;
      clone.Id = source.Id;
      clone.Order = source.Order;
      clone.Note = source.Note;
      clone.KeptDate = source.KeptDate;
      clone.BackColor = source.BackColor;
      clone.ForeColor = source.ForeColor;

      return clone;
    }
    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Follows the same pattern as the other rows: the event is raised only when a handler is
    /// attached, and the auto-properties never call this.
    /// </summary>
    public void NotifyPropertyChanged(String info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }

    #endregion
  }
}
