// Stand-in for the vendor's dependency property helpers (absent from this commit), written from the
// calls in DevComponents.WpfSchedule.
using System.Windows;
using System.Windows.Data;

namespace DevComponents.WpfSchedule.Extensions
{
    public static class DependencyExtensions
    {
        /// <summary>
        /// Whether the property has no value of its own on the object: no local value when
        /// localValueOnly, otherwise nothing but its default value.
        /// </summary>
        public static bool IsUnsetValue(DependencyProperty property, DependencyObject target, bool localValueOnly)
        {
            if (localValueOnly)
                return target.ReadLocalValue(property) == DependencyProperty.UnsetValue;
            return DependencyPropertyHelper.GetValueSource(target, property).BaseValueSource == BaseValueSource.Default;
        }

        /// <summary>Binds the target's property to the path of the source.</summary>
        public static BindingExpressionBase Bind(this DependencyObject target, DependencyProperty property, object source, string path, BindingMode mode)
        {
            return BindingOperations.SetBinding(target, property, new Binding(path) { Source = source, Mode = mode });
        }
    }
}
