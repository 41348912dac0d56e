/*
 * Stores an id, a row number, text and two brushes for one list entry as WPF dependency
 * properties, so bindings can observe their changes. Each CLR property only reads or writes its
 * registered dependency property, and the static registrations below set the defaults: 0 for ID
 * and Row, an empty string for Text, and null for both brushes.
 */
using System.Windows;
using System.Windows.Media;

namespace Dorvolor.DataTypes.TxChart2
{
    public class GenericListElement : DependencyObject
    {
        //used to get tooth number selectors
        //to work rightly
        public int ID
        {
            // The cast is always valid, because the property is registered as int with a default
            // of 0.
            get { return (int)GetValue(IDProperty); }
            set { SetValue(IDProperty, value); }
        }
        //used for chart tooth numbers
        public int Row
        {
            get { return (int)GetValue(RowProperty); }
            set { SetValue(RowProperty, value); }
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public Brush TextColor
        {
            get { return (Brush)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public Brush BackColor
        {
            get { return (Brush)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }

        /// <summary>
        /// Registers the storage under the name ID for this class; the wrapper property above reads
        /// and writes the same value.
        /// </summary>
        public static readonly DependencyProperty IDProperty = DependencyProperty.Register("ID", typeof(int), typeof(GenericListElement), new UIPropertyMetadata(0));

        public static readonly DependencyProperty RowProperty = DependencyProperty.Register("Row", typeof(int), typeof(GenericListElement), new UIPropertyMetadata(0));

        /// <summary>
        /// Text therefore reads as an empty string, never null, until something sets it.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(GenericListElement), new UIPropertyMetadata(""));
        /// <summary>
        /// A null default means no brush is applied until one is assigned.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register("TextColor", typeof(Brush), typeof(GenericListElement), new UIPropertyMetadata(null));
        public static readonly DependencyProperty BackColorProperty = DependencyProperty.Register("BackColor", typeof(Brush), typeof(GenericListElement), new UIPropertyMetadata(null));


    }
}
