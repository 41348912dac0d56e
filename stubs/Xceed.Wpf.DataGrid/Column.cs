// Stand-in for Xceed's Column, Cell, DataCell and CellEditor (Xceed.Wpf.DataGrid), written from
// their callers in ClientControls' XAML: a WPF DataGrid column bound to the row's FieldName. Its
// cells show the value through CellContentTemplate (or as text, or a check box for a bool), and
// edit it through CellEditor's EditTemplate (or a text box, or a check box), whose DataContext is
// the cell.
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Xceed.Wpf.DataGrid.Markup;

namespace Xceed.Wpf.DataGrid
{
    public class Column : DataGridColumn
    {
        /// <summary>The row's property the cells show; "." is the row itself.</summary>
        public string FieldName { get; set; }

        public object Title
        {
            get { return Header; }
            set { Header = value; }
        }

        public bool ReadOnly
        {
            get { return IsReadOnly; }
            set { IsReadOnly = value; }
        }

        /// <summary>The main column is shown first.</summary>
        public bool IsMainColumn { get; set; }

        public bool Visible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public DataTemplate CellContentTemplate { get; set; }

        public CellEditor CellEditor { get; set; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var dataCell = CreateCell(BindingMode.OneWay);
            if (CellContentTemplate == null && IsBooleanField(dataItem))
            {
                dataCell.Child = CreateCheckBox(dataCell, false);
            }
            else
            {
                var presenter = new ContentPresenter { ContentTemplate = CellContentTemplate };
                presenter.SetBinding(ContentPresenter.ContentProperty, new Binding("Content") { Source = dataCell });
                dataCell.Child = presenter;
            }
            return dataCell;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var dataCell = CreateCell(FieldName == "." ? BindingMode.OneWay : BindingMode.TwoWay);
            FrameworkElement editor = null;
            if (CellEditor != null && CellEditor.EditTemplate != null)
            {
                editor = CellEditor.EditTemplate.LoadContent() as FrameworkElement;
            }
            if (editor == null && IsBooleanField(dataItem))
            {
                editor = CreateCheckBox(dataCell, true);
            }
            if (editor == null)
            {
                editor = new TextBox();
                editor.SetBinding(TextBox.TextProperty, (BindingBase)new CellEditorBindingExtension().ProvideValue(null));
            }
            editor.DataContext = dataCell;
            dataCell.Child = editor;
            return dataCell;
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            editingElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            return null;
        }

        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            var expression = BindingOperations.GetBindingExpression(editingElement, Cell.ContentProperty);
            if (expression != null && expression.ParentBinding.Mode == BindingMode.TwoWay)
            {
                expression.UpdateSource();
            }
            return base.CommitCellEdit(editingElement);
        }

        private DataCell CreateCell(BindingMode mode)
        {
            var dataCell = new DataCell();
            dataCell.SetBinding(Cell.ContentProperty, new Binding(FieldName ?? ".") { Mode = mode });
            return dataCell;
        }

        private CheckBox CreateCheckBox(DataCell dataCell, bool isEditor)
        {
            var checkBox = new CheckBox { IsEnabled = isEditor, HorizontalAlignment = HorizontalAlignment.Center };
            checkBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding("Content") { Source = dataCell, Mode = isEditor ? BindingMode.TwoWay : BindingMode.OneWay });
            return checkBox;
        }

        private bool IsBooleanField(object dataItem)
        {
            var property = dataItem == null || FieldName == null ? null : TypeDescriptor.GetProperties(dataItem).Find(FieldName, false);
            return property != null && (property.PropertyType == typeof(bool) || property.PropertyType == typeof(bool?));
        }
    }

    /// <summary>A cell of the grid: Content is the row's value, and the cell shows or edits it.</summary>
    public class Cell : System.Windows.Controls.Decorator
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content", typeof(object), typeof(Cell), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>Raised on the cell when its edit ends.</summary>
        public static readonly RoutedEvent EditEndingEvent = EventManager.RegisterRoutedEvent(
            "EditEnding", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Cell));

        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public event RoutedEventHandler EditEnding
        {
            add { AddHandler(EditEndingEvent, value); }
            remove { RemoveHandler(EditEndingEvent, value); }
        }
    }

    public class DataCell : Cell
    {
    }

    public class CellEditor
    {
        public DataTemplate EditTemplate { get; set; }
    }
}
