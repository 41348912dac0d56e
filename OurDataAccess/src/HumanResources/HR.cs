/*
 * Wraps a single integer, DisplayActiveEmployee, as a WPF dependency property registered on HR
 * with a default of 0, so bindings and change notifications go through GetValue and SetValue.
 */
using System.Windows;
using Dorvolor.DataTypes.Helpers;

namespace OurDataAccess.HumanResources
{
    public class HR : DependencyObject
    {
        public static readonly DependencyProperty DisplayActiveEmployeeProperty =
            DependencyProperty.Register("DisplayActiveEmployee", typeof(int),
            typeof(HR), new PropertyMetadata(0));

        public int DisplayActiveEmployee
        {
            get { return (int)GetValue(DisplayActiveEmployeeProperty); }
            set { SetValue(DisplayActiveEmployeeProperty, value); }
        }
    }
}
