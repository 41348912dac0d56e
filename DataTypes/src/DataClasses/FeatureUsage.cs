/*
 * Records one use of an EdgeIntegration feature by a customer, computer and database on a date,
 * with null-aware field-by-field comparison.
 */
using Dorvolor.DataTypes.Enumerations;
using System;
using System.Runtime.Serialization;

namespace Dorvolor.DataTypes.DataClasses
{
  [DataContract]
  public class FeatureUsage
  {
    [DataMember]
    public EdgeIntegration Feature { get; set; }

    [DataMember]
    public string ComputerName { get; set; }

    [DataMember]
    public int CustomerId { get; set; }

    [DataMember]
    public string DatabaseName { get; set; }

    DateTime _date;
    [DataMember]
    public DateTime Date
    {
      get { return _date; }
      // Only the Kind is reset and the ticks are left alone, so the date is serialized without a
      // time zone marker.
      set { _date = DateTime.SpecifyKind(value, DateTimeKind.Unspecified); }
    }

    /// <summary>
    /// Two nulls count as equal, and a single null is unequal. Otherwise all five fields must
    /// match, with strings compared by ==.
    /// </summary>
    public static bool AreEqual(FeatureUsage feature1, FeatureUsage feature2)
    {
      if (feature1 == null && feature2 == null)
        return true;

      if (feature1 == null || feature2 == null)
        return false;

      return feature1.ComputerName == feature2.ComputerName &&
             feature1.CustomerId == feature2.CustomerId &&
             feature1.DatabaseName == feature2.DatabaseName &&
             feature1.Date == feature2.Date &&
             feature1.Feature == feature2.Feature;
    }
  }
}
