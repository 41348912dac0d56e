  /*
   * Maps referral rows to a lightweight referrer record that notifies listeners when its values
   * change. SelectQuery collapses each referral's patient, professional or other referrer into one
   * set of columns, and Parse turns a reader row from that query into an instance, replacing
   * database nulls with defaults. Every property setter compares before assigning and raises
   * PropertyChanged only on a real change, naming the property through a lambda that the
   * expression overload of OnPropertyChanged reduces to its member name.
   */
  using System;
  using System.Linq;
  using System.Linq.Expressions;
  using System.ComponentModel;
  using Dorvolor.DataTypes.Annotations;
  using System.Data.SqlClient;
  using Dorvolor.DataTypes.Enumerations;

  namespace Dorvolor.DataTypes.DataClasses
  {
    public class ReferrerSmall : INotifyPropertyChanged
    {
      /// <summary>
      /// Each CASE checks the joined keys in the same order: patient, then professional, then
      /// other. So a referral linking both a patient and a professional yields the patient's id and
      /// name, with Type 2 and TypeName 'Patient'. A referral with none of the three keys gets null
      /// in every column, because no CASE has an ELSE.
      /// </summary>
      public const string SelectQuery =
        @"SELECT DISTINCT
                    CASE
                        WHEN paid IS NOT NULL THEN paid
                        WHEN pfid IS NOT NULL THEN pfid
                        WHEN rhid IS NOT NULL THEN rhid
                    END [Id],
                    CASE
                        WHEN paid IS NOT NULL THEN paFullName
                        WHEN pfid IS NOT NULL THEN pfFullNAme
                        WHEN rhid IS NOT NULL THEN rhFullName
                    END [FullName],
                    CASE
                        WHEN paid IS NOT NULL THEN 2
                        WHEN pfid IS NOT NULL THEN 1
                        WHEN rhid IS NOT NULL THEN 3
                    END [Type],
					CASE
                        WHEN paid IS NOT NULL THEN 'Patient'
                        WHEN pfid IS NOT NULL THEN ptName
                        WHEN rhid IS NOT NULL THEN 'Other'
                    END [TypeName],
                    CASE
                        WHEN paid IS NOT NULL THEN paLastName
                        WHEN pfid IS NOT NULL THEN pfLastName
                        WHEN rhid IS NOT NULL THEN rhFullName
                    END [OrderByName]
                FROM
                    Referral
                    LEFT OUTER JOIN Patient ON rePAid = paid
                    LEFT OUTER JOIN Professional ON rePFid = pfid
					LEFT OUTER JOIN ProfessionalType ON pfPTid = ptID
                    LEFT OUTER JOIN ReferralOther ON reRHid = rhid ";


      private string _fullName;
      private int _id;
      private ReferrerType _referrerType;
      private string _typeDescription;

      public string FullName
      {
        get { return _fullName; }
        set
        {
          if (value == _fullName) return;
          _fullName = value;
          OnPropertyChanged(() => FullName);
        }
      }

      public int Id
      {
        get { return _id; }
        set
        {
          if (value == _id) return;
          _id = value;
          OnPropertyChanged(() => Id);
        }
      }

      public ReferrerType ReferrerType
      {
        get { return _referrerType; }
        set
        {
          if (value == _referrerType) return;
          _referrerType = value;
          OnPropertyChanged(() => ReferrerType);
        }
      }

      public string TypeDescription
      {
        get { return _typeDescription; }
        set
        {
          if (value == _typeDescription) return;
          _typeDescription = value;
          OnPropertyChanged(() => TypeDescription);
        }
      }

      /// <summary>
      /// Reads the column aliases defined in SelectQuery. A null Id becomes 0, a null name or type
      /// name becomes an empty string, and a null Type becomes ReferrerType.Other; otherwise the
      /// numeric Type is cast straight to the enum.
      /// </summary>
      public static ReferrerSmall Parse(SqlDataReader reader)
      {
        return new ReferrerSmall
                 {
                   FullName = (reader["FullName"] == DBNull.Value) ? string.Empty : reader["FullName"].ToString(),
                   ReferrerType = (reader["Type"] == DBNull.Value) ? ReferrerType.Other : (ReferrerType)Convert.ToInt32(reader["Type"]),
                   Id = (reader["Id"] == DBNull.Value) ? 0 : Convert.ToInt32(reader["Id"]),
                   TypeDescription = (reader["TypeName"] == DBNull.Value) ? string.Empty : reader["TypeName"].ToString()
                 };
      }
      #region Interface PropertyChanged

      public event PropertyChangedEventHandler PropertyChanged;

      [NotifyPropertyChangedInvocator]
      protected virtual void OnPropertyChanged([NotNull] string propertyName)
      {
        // Copying the delegate to a local keeps the null check and the call on the same value even
        // if a subscriber detaches in between.
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
          handler(this, new PropertyChangedEventArgs(propertyName));
      }

      [NotifyPropertyChangedInvocator]
            protected virtual void OnPropertyChanged<T>([NotNull] Expression<Func<T>> expression)
      {
        // Only a body that is a plain member access, such as () => FullName, yields a name; any
        // other lambda shape returns without raising the event.
        var memberExpression = expression.Body as MemberExpression;
        if (memberExpression == null)
          return;
        OnPropertyChanged(memberExpression.Member.Name);
      }

      [Obsolete("Alex: Old snippets used this method name.  I like OnPropertyChanged better but this is here for compatibility.  Remove from snippet eventually.")]
      [NotifyPropertyChangedInvocator]
      protected virtual void RaisePropertyChanged([NotNull] string propertyName)
      {
        OnPropertyChanged(propertyName);
      }
      #endregion

    }
  }
