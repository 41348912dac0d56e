/*
 * Holds a school's id and name, mapped to the School table through the attributes, with equality
 * based on Id alone.
 */
#region

using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using Dorvolor.DataTypes.Attributes;
using Dorvolor.DataTypes.Enumerations;
using System.Runtime.Serialization;

#endregion

namespace Dorvolor.DataTypes.DataClasses
{
    [TableMapping("School")]
    [DataContract]
    public class SchoolSmall : INotifyPropertyChanged
    {
        [DataMember]
        [PrimaryKey("slid")]
        public int Id { get; set; }

        [DataMember]
        [FieldMapping("slName", SqlDbType.NVarChar)]
        public string Name { get; set; }

        /// <summary>
        /// Uses as, so a derived instance with the same Id counts as equal. Schools with different
        /// names but the same Id also compare equal, as do any two schools whose Id is still 0.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var objAsSchoolSmall = obj as SchoolSmall;

            if (objAsSchoolSmall == null)
            {
                return false;
            }

            return Id == objAsSchoolSmall.Id;
        }

        #region Implementation of INotifyPropertyChanged

        public void NotifyPropertyChanged(string info)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(info));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

    }
}
