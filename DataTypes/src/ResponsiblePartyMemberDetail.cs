/*
 * Holds the name and identity of a responsible party and builds a display name from its parts. The
 * four name setters notify both their own property and FullName, so anything bound to FullName
 * refreshes when any part changes. Two Create factories fill an instance either from a data row or
 * from a ResponsibleParty object. Neither factory sets FamilyId, Gender or Birthdate, and those
 * three carry no DataMember attribute.
 */
using System.ComponentModel;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [DataContract]
    [TableMapping("ResParty")]
    public class ResponsiblePartyMemberDetail : INotifyPropertyChanged
    {
        protected string _title;
        protected string _firstName;
        protected string _middleInitial;
        protected string _lastName;

        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        [PrimaryKey("rpid")]
        [DataMember]
        public int Id { get; set; }

        public int FamilyId { get; set; }

        /// <summary>
        /// Title is like Doctor, Mr, Miss, Mrs, Ms, etc.
        /// </summary>
        [DataMember]
        [FieldMapping("rpTitle", System.Data.SqlDbType.NVarChar)]
        public string Title
        {
            get { return _title; }
            set
            {
                // Every name setter raises FullName as well, because FullName has no setter of its
                // own and would otherwise never signal a change.
                if (value != _title)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                    NotifyPropertyChanged("FullName");
                }
            }
        }

        [DataMember]
        [FieldMapping("rpFirstName", System.Data.SqlDbType.NVarChar)]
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
        [FieldMapping("rpMiddleInitial", System.Data.SqlDbType.NVarChar)]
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
        [FieldMapping("rpLastName", System.Data.SqlDbType.NVarChar)]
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

        public string FullName
        {
            get
            {
                // Each non-blank part is trimmed and followed by one space, except LastName. For
                // example Title " Dr ", FirstName "Ann", MiddleInitial null and LastName "Lee"
                // give "Dr Ann Lee". With LastName blank the result is "Dr Ann " with a trailing
                // space, and all parts blank give an empty string.
                string name = "";
                // The Title
                if (Title != null && Title.Trim() !="")
                {
                    name += Title.Trim() + " ";
                }
                // The First Name
                if (FirstName != null && FirstName.Trim() != "")
                {
                    name += FirstName.Trim() + " ";
                }
                // The Middle Initial or Name
                if (MiddleInitial != null && MiddleInitial.Trim() != "")
                {
                    name += MiddleInitial.Trim() + " ";
                }
                // The Last Name
                if (LastName != null && LastName.Trim() != "")
                {
                    name += LastName.Trim();
                }

                return name;
            }
        }

        public string Gender { get; set; }

        public System.DateTime? Birthdate { get; set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            ResponsiblePartyMemberDetail member = obj as ResponsiblePartyMemberDetail;
            if (member == null)
            {
                return false;
            }
            // Compares only Id and the derived FullName, so name parts that differ only in
            // surrounding whitespace still compare equal. A detail with Title "Ann" and no first
            // name also matches one with FirstName "Ann" and no title, when Id and the other parts
            // are the same.
            return (Id == member.Id && FullName == member.FullName);
        }

        public static ResponsiblePartyMemberDetail Create(System.Data.DataRow row)
        {
            // rpid is cast straight to int and throws if the column is DBNull. The name columns go
            // through ToString, so a DBNull becomes an empty string rather than null, and FullName
            // then skips it.
            ResponsiblePartyMemberDetail detail = new ResponsiblePartyMemberDetail()
            {
                 Id = (int)row["rpid"],
                 Title = row["rpTitle"].ToString(),
                 FirstName = row["rpFirstName"].ToString(),
                 MiddleInitial = row["rpMiddleInitial"].ToString(),
                 LastName = row["rpLastName"].ToString(),
            };

            return detail;
        }

        public static ResponsiblePartyMemberDetail Create(DataClasses.ResponsibleParty resparty)
        {
            // A null source gives a null detail rather than an exception, so callers must check
            // the result.
            if (resparty == null)
            {
                return null;
            }

            // Copies the id and four name values as they are, keeping nulls; the setters raise
            // events, but a fresh object has no subscribers yet.
            ResponsiblePartyMemberDetail detail = new ResponsiblePartyMemberDetail()
            {
                Id = resparty.Id,
                Title = resparty.Title,
                FirstName = resparty.FirstName,
                MiddleInitial = resparty.MiddleInitial,
                LastName = resparty.LastName
            };
            return detail;
        }


    }
}
