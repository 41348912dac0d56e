/*
 * Holds the display settings of one list column as WPF dependency properties: an id, text and back
 * colours as ints, a width, a cell type, a selected id and a list of GenericListElement2 items.
 * Each property is registered once as a static field, and a plain CLR wrapper reads and writes it
 * through GetValue and SetValue, so the values can take part in data binding. The class has no
 * other logic and sets no order of calls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Dorvolor.DataTypes.TxChart2
{
    /// <summary>
    /// Generic column element for TxList element.
    /// </summary>
    public class GenericColElement : DependencyObject
    {

        /// <summary>
        /// Default 0, so a new element reports ID 0 until a value is set.
        /// </summary>
        public static readonly DependencyProperty IDProperty =
            DependencyProperty.Register("ID",
                                        typeof(int),
                                        typeof(GenericColElement),
                                        new UIPropertyMetadata(0));

        /// <summary>
        /// The wrapper only forwards to the property system; WPF bindings and XAML set the value
        /// through SetValue directly, so any logic added here would be skipped for them.
        /// </summary>
        public int ID
        {
            get { return (int)GetValue(IDProperty); }
            set { SetValue(IDProperty, value); }
        }

        /// <summary>
        /// Colours are kept as plain ints with default 0.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty =
            DependencyProperty.Register("TextColor",
                                        typeof(int),
                                        typeof(GenericColElement),
                                        new UIPropertyMetadata(0));

        public int TextColor
        {
            get { return (int)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        public static readonly DependencyProperty BackColorProperty =
            DependencyProperty.Register("BackColor",
                                        typeof(int),
                                        typeof(GenericColElement),
                                        new UIPropertyMetadata(0));

        public int BackColor
        {
            get { return (int)GetValue(BackColorProperty); }
            set { SetValue(BackColorProperty, value); }
        }

        /// <summary>
        /// The default is written as 0.0 because metadata defaults must match the registered type
        /// double; an int 0 here would make registration throw when the type is first used.
        /// </summary>
        public static readonly DependencyProperty WidthProperty =
            DependencyProperty.Register("Width",
                                        typeof(double),
                                        typeof(GenericColElement),
                                        new UIPropertyMetadata(0.0));

        public double Width
        {
            get { return (double)GetValue(WidthProperty); }
            set { SetValue(WidthProperty, value); }
        }

        /// <summary>
        /// The default is null, so ListElements is null until a list is assigned. A list instance
        /// as the default would be one object shared by every element.
        /// </summary>
        public static readonly DependencyProperty ListElementsProperty =
    DependencyProperty.Register("ListElements",
                                typeof(List<GenericListElement2>),
                                typeof(GenericColElement),
                                new UIPropertyMetadata(null));

        public List<GenericListElement2> ListElements
        {
            get { return (List<GenericListElement2>)GetValue(ListElementsProperty); }
            set { SetValue(ListElementsProperty, value); }
        }

        /// <summary>
        /// Type and SelectedId are registered with this class as the owner type, and the
        /// wrappers below read them through this class.
        /// </summary>
        public static readonly DependencyProperty TypeProperty =
  DependencyProperty.Register("Type",
                              typeof(CellType),
                              typeof(GenericColElement),
                              new UIPropertyMetadata(default(CellType)));

        public CellType Type
        {
            get { return (CellType)GetValue(TypeProperty); }
            set { SetValue(TypeProperty, value); }
        }

        public static readonly DependencyProperty SelectedIdProperty =
            DependencyProperty.Register("SelectedId",
                                        typeof(int),
                                        typeof(GenericColElement),
                                        new UIPropertyMetadata(0));

        /// <summary>
        /// Defaults to 0 like ID.
        /// </summary>
        public int SelectedId
        {
            get { return (int)GetValue(SelectedIdProperty); }
            set { SetValue(SelectedIdProperty, value); }
        }

    }
}
