/*
 * Describes a status record with an id, abbreviation, description, appointment flag and optional
 * color. Each setter raises PropertyChanged when it stores a different value. Setters name
 * themselves through a lambda such as () => Id, which OnPropertyChanged<T> turns into the string
 * "Id" before calling the string overload. Equality and hashing use the same four fields, so equal
 * objects always hash alike.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.Serialization;
using Dorvolor.DataTypes.Annotations;
using Dorvolor.DataTypes.Attributes;

namespace Dorvolor.DataTypes
{
    [DataContract]
    [TableMapping("Status")]
    public class Status: INotifyPropertyChanged
    {
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([NotNull] string propertyName)
        {
            // Copying the delegate to a local before the null check means a subscriber removed on
            // another thread between the check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged<T>([NotNull] Expression<Func<T>> expression)
        {
            // Only a plain member access yields a name; a lambda whose body is anything else, such
            // as a method call, raises no event at all.
            var memberExpression = expression.Body as MemberExpression;

            if (memberExpression == null) return;

            OnPropertyChanged(memberExpression.Member.Name);
        }

        [Obsolete("Alex: Old snippets used this method name.  I like OnPropertyChanged better but this is here for compatibility.  Remove from snippet eventually.")]
        [NotifyPropertyChangedInvocator]
        protected virtual void RaisePropertyChanged([NotNull] string propertyName)
        {
            // Forwards to OnPropertyChanged so older callers raise the same event.
            OnPropertyChanged(propertyName);
        }

        #endregion INotifyPropertyChanged

        private int _id;
        private string _abbreviation;
        private string _description;
        private bool _appointmentRequired;
        private int? _color;
        
        /// <summary>
        /// This is the "stid" 
        /// </summary>
        [PrimaryKey("stid")]
        [DataMember]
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

        [FieldMapping("stAbbr", System.Data.SqlDbType.NVarChar)]
        [DataMember]
        public string Abbreviation 
        {
            get { return _abbreviation; }
            set
            {
                if (value == _abbreviation) return;
                _abbreviation = value;
                OnPropertyChanged(() => Abbreviation);
            }
        }

        [FieldMapping("stDescr", System.Data.SqlDbType.NVarChar)]
        [DataMember]
        public string Description 
        {
            get { return _description; }
            set
            {
                if (value == _description) return;
                _description = value;
                OnPropertyChanged(() => Description);
            }
        }

        [DataMember]
        [FieldMapping("stApptRequired", System.Data.SqlDbType.TinyInt)]
        public bool AppointmentRequired 
        {
            get { return _appointmentRequired; }
            set
            {
                if (value.Equals(_appointmentRequired)) return;
                _appointmentRequired = value;
                OnPropertyChanged(() => AppointmentRequired);
            }
        }

        [DataMember]
        [FieldMapping("stColor", System.Data.SqlDbType.TinyInt)]
        public int? Color { 
            get { return _color; }
            set
            {
                if (value == _color) return;
                _color = value;
                OnPropertyChanged(() => Color);
            } 
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            Status status = obj as Status;
            if (status == null)
            {
                return false;
            }
            // AppointmentRequired is left out of equality, so two statuses that differ only in
            // that flag are equal.
            return (Id == status.Id && Abbreviation == status.Abbreviation && Description == status.Description && Color == status.Color);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Seeds with Id and folds in each field by multiplying by 397 and XOR-ing its
                // hash; unchecked lets the product wrap on overflow instead of throwing. Null
                // strings add 0, and a null Color also hashes to 0. Because all four inputs have
                // public setters, changing one while the object sits in a hashed collection leaves
                // it stored under its old hash.
                int hash = Id;
                hash = (hash * 397) ^ (Abbreviation != null ? Abbreviation.GetHashCode() : 0);
                hash = (hash * 397) ^ (Description != null ? Description.GetHashCode() : 0);
                hash = (hash * 397) ^ Color.GetHashCode();
                return hash;
            }
        }
    }
}
