/*
 * Holds one phase row for data binding and service transfer. Each stored property keeps its value
 * in a private field and raises PropertyChanged only when the new value differs from the old one.
 * Setters name themselves through a lambda, which OnPropertyChanged<T> turns into a member name
 * before it reaches the string overload and the event. PhaseClassificationIdWrapper shows the
 * nullable classification id as a plain int, and Equals and Clone both work across the six stored
 * values.
 */
#region

using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization;

using Dorvolor.DataTypes.Annotations;
using Dorvolor.DataTypes.Attributes;

#endregion

namespace Dorvolor.DataTypes
{
    /// <summary>
    /// Only properties marked DataMember are serialized, so PhaseClassificationIdWrapper, which has
    /// no such mark, is not sent. It is rebuilt from PhaseClassificationId wherever it is read.
    /// </summary>
    [TableMapping("Phase")]
    [DataContract]
    public class Phase : INotifyPropertyChanged
    {
        #region Public Properties

        #region Annotations and other DataContract & DataMember declarations that tell WCF what to communicate
        [DataMember]
        [PrimaryKey("phid")]
        public int Id
        {
            get
            {
                return _id;
            }
            set
            {
                // The early return keeps a repeated assignment of the same value, such as from
                // rebinding, from raising PropertyChanged. Each stored property's setter keeps
                // this rule.
                if (value == _id)
                {
                    return;
                }

                _id = value;
                // The lambda form keeps the notified name in step with the property if it is
                // renamed, because OnPropertyChanged<T> reads the name Id from the expression.
                OnPropertyChanged(() => Id);
            }
        }

        [FieldMapping("phAbbr", SqlDbType.NVarChar)]
        [DataMember]
        public string Abbreviation
        {
            get
            {
                return _abbreviation;
            }
            set
            {
                if (value == _abbreviation)
                {
                    return;
                }

                _abbreviation = value;
                OnPropertyChanged(() => Abbreviation);
            }
        }

        [DataMember]
        [FieldMapping("phNumberOfMonths", SqlDbType.Int)]
        public int DefaultTreatmentMonths
        {
            get
            {
                return _defaultTreatmentMonths;
            }
            set
            {
                if (value == _defaultTreatmentMonths)
                {
                    return;
                }

                _defaultTreatmentMonths = value;
                OnPropertyChanged(() => DefaultTreatmentMonths);
            }
        }

        [FieldMapping("phPHCid", SqlDbType.Int)]
        [DataMember]
        public int? PhaseClassificationId
        {
            get
            {
                return _phaseClassificationId;
            }
            set
            {
                // Comparing two int? values is lifted, so null equals null but null differs from
                // 0. Replacing 0 with null therefore still notifies.
                if (value == _phaseClassificationId)
                {
                    return;
                }

                _phaseClassificationId = value;
                OnPropertyChanged(() => PhaseClassificationId);
                // The wrapper has no field of its own, so its listeners learn of a change only
                // through this second notification.
                OnPropertyChanged(() => PhaseClassificationIdWrapper);
            }
        }

        //There are data bindings that need int values.
        public int PhaseClassificationIdWrapper
        {
            get
            {
                // A missing classification binds as 0.
                return PhaseClassificationId ?? 0;
            }
            set
            {
                // Writing 0 stores null, so 0 cannot be kept as a real classification id through
                // the wrapper, while a value such as 7 passes through unchanged. Going through
                // PhaseClassificationId reuses its change check and its two notifications.
                PhaseClassificationId = value == 0 ? (int?)null : value;
            }
        }

        [DataMember]
        [FieldMapping("phDescr", SqlDbType.NVarChar)]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (value == _description)
                {
                    return;
                }

                _description = value;
                OnPropertyChanged(() => Description);
            }
        }

        [FieldMapping("phInactive", SqlDbType.TinyInt)]
        [DataMember]
        public bool IsInactive
        {
            get
            {
                return _isInactive;
            }
            set
            {
                if (value.Equals(_isInactive))
                {
                    return;
                }

                _isInactive = value;
                OnPropertyChanged(() => IsInactive);
            }
        }

        #endregion

        #endregion

        #region Implementation of INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([NotNull] string propertyName)
        {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot cause a call on null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged<T>([NotNull] Expression<Func<T>> expression)
        {
            // Only a plain member access such as () => Id yields a MemberExpression; any other
            // lambda body makes this cast null.
            var body = expression.Body as MemberExpression;
            if (body == null)
            {
                // Such expressions are dropped with no notification and no error.
                return;
            }

            OnPropertyChanged(body.Member.Name);
        }

        [NotifyPropertyChangedInvocator]
        [Obsolete("Sam: Old snippets used this method name.  I like OnPropertyChanged better but this is here for compatibility.  Remove from snippet eventually.")]
        protected virtual void RaisePropertyChanged([NotNull] string propertyName)
        {
            // Forwards to OnPropertyChanged, so both names raise the same event.
            OnPropertyChanged(propertyName);
        }

        #endregion

        #region Private fields

        // ReSharper disable ConvertToAutoProperty
        // ReSharper disable UseObjectOrCollectionInitializer
        private string _abbreviation;
        private int _defaultTreatmentMonths;
        private string _description;
        private int _id;
        private bool _isInactive;
        private int? _phaseClassificationId;
        // ReSharper restore UseObjectOrCollectionInitializer
        // ReSharper restore ConvertToAutoProperty

        #endregion

        #region Public methods

        public override bool Equals(object obj)
        {
            // Equality is by value over all six stored properties. Null or any object that is not
            // a Phase is never equal.
            if (obj == null)
                return false;
            var item = obj as Phase;
            if (item == null)
                return false;

            // Strings compare by content with ==, and the nullable id treats null as equal only to
            // null.
            return Id == item.Id
                   && Abbreviation == item.Abbreviation
                   && Description == item.Description
                   && IsInactive == item.IsInactive
                   && DefaultTreatmentMonths == item.DefaultTreatmentMonths
                   && PhaseClassificationId == item.PhaseClassificationId;
        }
        public Phase Clone()
        {
            // The copy is built through the setters on a fresh object that has no subscribers, so
            // no notification reaches anyone and the original's handlers are not carried over.
            // Strings are shared between the two objects, which is harmless because they are
            // immutable.
            Phase clone = new Phase
                              {
                                  Id = Id,
                                  Abbreviation = Abbreviation,
                                  Description = Description,
                                  IsInactive = IsInactive,
                                  DefaultTreatmentMonths = DefaultTreatmentMonths,
                                  PhaseClassificationId = PhaseClassificationId
                              };
            return clone;
        }
        #endregion
    }
}
