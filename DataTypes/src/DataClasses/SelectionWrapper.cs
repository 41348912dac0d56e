/*
 * Wraps a reference value with an IsSelected flag for selectable lists, raising PropertyChanged
 * when either actually changes. Setters route through the expression overload of
 * OnPropertyChanged, which takes the property name from the lambda body, so renaming a property
 * keeps its notification name in step.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;

using Dorvolor.DataTypes.Annotations;


namespace Dorvolor.DataTypes.DataClasses
{
    //Making it a ref type means it must implement a bunch of ref type annotations so using them.
    public class SelectionWrapper<TK>:INotifyPropertyChanged  where TK :class
    {
        private bool _isSelected;
        private TK _value;

        public SelectionWrapper(TK value)
        {
            Value = value;
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Assigning the same value raises no event, avoiding needless refreshes.
                if (value.Equals(_isSelected)) return;
                _isSelected = value;
                OnPropertyChanged(() => IsSelected);
            }
        }

        public TK Value
        {
            get { return _value; }
            set
            {
                // The static Equals handles null on either side, so clearing Value to null is
                // compared without throwing.
                if (Equals(value, _value)) return;
                _value = value;
                OnPropertyChanged(() => Value);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([NotNull] string propertyName)
        {
            // Copying the delegate first keeps it from turning null between the check and the call
            // if the last handler unsubscribes on another thread.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged<T>([NotNull] Expression<Func<T>> expression)
        {
            MemberExpression memberExpression = expression.Body as MemberExpression;
            // Bodies that are not a member access, such as a method call, are ignored and raise no
            // event.
            if (memberExpression == null) return;
            OnPropertyChanged(memberExpression.Member.Name);
        }

        [NotifyPropertyChangedInvocator]
        [Obsolete("Alex: Old snippets used this method name.  I like OnPropertyChanged better but this is here for compatibility.  Remove from snippet eventually.")]
        protected virtual void RaisePropertyChanged([NotNull] string propertyName)
        {
            // Same as OnPropertyChanged; kept only under the older name.
            OnPropertyChanged(propertyName);
        }
    }
}
