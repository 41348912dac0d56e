/*
 * Gives a Freezable a DataContext that follows the surrounding element's data context, because the
 * property is added from FrameworkElement's inheritable DataContextProperty.
 */
using System.Windows;
using System.Windows.Data;

namespace Dorvolor.DataTypes.Helpers
{
    /// <summary>
    ///   Used to help locate a DataContext
    /// </summary>
    public class DataContextSpy : Freezable
    {
        public static readonly DependencyProperty DataContextProperty =
            FrameworkElement.DataContextProperty.AddOwner(typeof(DataContextSpy));

        public DataContextSpy()
        {
            // A Binding with no path or source resolves to the inherited data context, keeping the
            // property in step with it.
            BindingOperations.SetBinding(this, DataContextProperty, new Binding());
        }

        public object DataContext
        {
            get { return GetValue(DataContextProperty); }
            set { SetValue(DataContextProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new DataContextSpy();
        }
    }
}
