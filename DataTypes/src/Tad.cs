/*
 * Models one Tad entry identified by Id. The Type setter records a readable ChangeDescription and
 * raises PropertyChanged. Tooth1 and Tooth2 are derived from Id alone and feed that description.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes
{
  public class Tad : INotifyPropertyChanged
  {
    // PROPERTIES
    public int Id { get; set; }

    protected TadType _type;
    [NonSerialized]
    public string ChangeDescription;
    public TadType Type
    {
      get { return _type; }
      set
      {
        if (value != _type)
        {
          // This runs before _type is overwritten, so a removal names the previous type.
          if (value == TadType.None)
            ChangeDescription = "Removed " + _type.ToString().AddSpaces();
          else
            ChangeDescription = value.ToString().AddSpaces();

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
        // Ids up to 16 map to themselves, 17 maps to 0, and higher Ids shift down by one; for
        // example, Id 20 gives 19.
        if (Id <= 16)
        {
          return Id;
        }
        else if (Id == 17)
        {
          return 0;
        }
        else
        {
          return Id - 1;
        }
      }
    }
    public int Tooth2
    {
      // Pairs with Tooth1: Id 5 gives 5-6, Id 16 gives 16-0, and Id 17 gives 0-17.
      get
      {
        // id 16 has no second tooth so show nothing
        if (Id < 16)
        {
          return Id + 1;
        }
        else if (Id == 16)
        {
          return 0;
        }
        else
        {
          return Id;
        }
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
  }
}
