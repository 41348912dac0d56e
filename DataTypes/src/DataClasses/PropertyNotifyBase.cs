using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Dorvolor.DataTypes.Annotations;

namespace Dorvolor.DataTypes.DataClasses
{
    /// <summary>
    /// Base for classes that raise PropertyChanged, naming the property by a member access:
    /// OnPropertyChanged(() =&gt; Name) raises "Name".
    /// </summary>
    public abstract class PropertyNotifyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([NotNull] string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged<T>([NotNull] Expression<Func<T>> expression)
        {
            var memberExpression = expression.Body as MemberExpression;

            if (memberExpression == null) return;

            OnPropertyChanged(memberExpression.Member.Name);
        }
    }
}
