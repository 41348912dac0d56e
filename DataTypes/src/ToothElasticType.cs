/*
 * Defines two lookup records, ElasticType and ElasticWearType, which carry TableMapping,
 * PrimaryKey and FieldMapping attributes naming a table and its columns and are marked for data
 * contract serialization. Every setter stores a new value only when it differs and then raises
 * PropertyChanged, so assigning an unchanged value is silent. Equals treats two instances as equal
 * when all their mapped values match.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Data;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.ExtensionMethods;

namespace Dorvolor.DataTypes
{
  [TableMapping("ToothElastics")]
  [DataContractAttribute]
  public class ElasticType : INotifyPropertyChanged
  {
    // PROPERTIES
    [DataMemberAttribute()]
    [PrimaryKey("teid")]
    public int Id { get; set; }

    protected string _name;
    [DataMemberAttribute()]
    [FieldMapping("teName", SqlDbType.NVarChar)]
    public string Name { 
      get{ return _name; }
      set
      {
        // Comparing first avoids raising PropertyChanged for an assignment that changes nothing.
        if (value != _name)
        {
          _name = value;
          NotifyPropertyChanged("Name");
        }
      }
    }

    /// <summary>
    /// The color is kept as a plain int, matching the Int type declared for its column.
    /// </summary>
    protected int _elasticColor;
    [DataMemberAttribute()]
    [FieldMapping("teBackColor", SqlDbType.Int)]
    public int ElasticColor { 
      get{ return _elasticColor; }
      set
      {
        if (value != _elasticColor)
        {
          _elasticColor = value;
          NotifyPropertyChanged("ElasticColor");
        }
      }
    }

    protected bool _isInactive;
    [FieldMapping("teInactive", SqlDbType.TinyInt)]
    [DataMemberAttribute()]
    public bool IsInactive
    {
      get { return _isInactive; }
      set
      {
        if (value != _isInactive)
        {
          _isInactive = value;
          NotifyPropertyChanged("IsInactive");
        }
      }
    }

    // INotifyPropertyChanged interface implimentation
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raises PropertyChanged with the given name only when at least one handler is attached.
    /// </summary>
    public void NotifyPropertyChanged(string info)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(info));
      }
    }
    /// <summary>
    /// Returns false for null or for any object that is not an ElasticType; otherwise it compares
    /// Id, Name, ElasticColor and IsInactive, with Name compared by string value.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }

      // The as operator yields null instead of throwing for other types, and the next check turns
      // that null into false.
      ElasticType i = obj as ElasticType;
      if (i == null)
      {
        return false;
      }

      if (this.Id == i.Id && this.Name == i.Name &&
        this.ElasticColor == i.ElasticColor && this.IsInactive == i.IsInactive)
          return true;
      else
      {
        return false;
      }
    }
  }

  /// <summary>
  /// Follows the same pattern as ElasticType but has no color column.
  /// </summary>
  [TableMapping("ToothElasticWearType")]
  [DataContractAttribute]
  public class ElasticWearType : INotifyPropertyChanged
  {
    // PROPERTIES
    [DataMemberAttribute()]
    [PrimaryKey("tewid")]
    public int Id { get; set; }

    protected string _name;
    [FieldMapping("tewName", SqlDbType.NVarChar)]
      [DataMemberAttribute()]
    public string Name
    {
      get { return _name; }
      set
      {
        if (value != _name)
        {
          _name = value;
          NotifyPropertyChanged("Name");
        }
      }
    }

    protected bool _isInactive;
    [DataMemberAttribute()]
    [FieldMapping("tewInactive", SqlDbType.TinyInt)]
    public bool IsInactive
    {
      get { return _isInactive; }
      set
      {
        if (value != _isInactive)
        {
          _isInactive = value;
          NotifyPropertyChanged("IsInactive");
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
    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }

      ElasticWearType i = obj as ElasticWearType;
      if (i == null)
      {
        return false;
      }

      // Id, Name and IsInactive must all match; Name uses string value equality, so two null names
      // count as equal.
      if (this.Id == i.Id && this.Name == i.Name && this.IsInactive == i.IsInactive)
        return true;
      else
      {
        return false;
      }
    }
  }
}
