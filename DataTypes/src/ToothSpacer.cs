/*
 * Models one ToothSpacer slot whose Id fixes two adjacent tooth numbers. Its Type setter records a
 * ChangeDescription before raising PropertyChanged.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes
{
  public class ToothSpacer : INotifyPropertyChanged
  {
    // PROPERTIES
    public int Id { get; set; }

    protected SpacerType _type;
    public SpacerType Type
    {
      get { return _type; }
      set
      {
        if (value != _type)
        {
          // The description is built before _type changes, so a removal names the old type's
          // description string.
          if(value == SpacerType.None)
            ChangeDescription = "Removed " + _type.ToDescriptionString();
          else
            ChangeDescription = value.ToDescriptionString();

          ChangeDescription += " " + Tooth1 + "-" + Tooth2;

          _type = value;
          NotifyPropertyChanged("Type");
        }
      }
    }

    public int Tooth1
    {
      get
      {
        // Ids above 15 skip one number: Id 15 gives 15-16, and Id 16 gives 17-18.
        if (Id <= 15)
        {
          return Id;
        }
        else
        {
          return Id + 1;
        }
      }
    }
    public int Tooth2
    {
      get
      {
        return Tooth1 + 1;
      }
    }
    // INotifyPropertyChanged interface implimentation
    public event PropertyChangedEventHandler PropertyChanged;
    public void NotifyPropertyChanged(string info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }
    /// <summary>
    /// Within this class only the Type setter assigns this, so it stays null until Type first
    /// changes.
    /// </summary>
    public string ChangeDescription { get; set; }
  }
}
