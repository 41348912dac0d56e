// Stand-in for Xceed's DataGridControl (Xceed.Wpf.DataGrid), written from its callers in
// ClientControls (patient, contact, insurance and contract editors): a grid over WPF's DataGrid
// with Xceed's names for its columns, read-only switch, editing and selection.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid.Markup")]

namespace Xceed.Wpf.DataGrid
{
    public delegate void DataGridSelectionChangedEventHandler(object sender, DataGridSelectionChangedEventArgs e);

    public class DataGridSelectionChangedEventArgs : EventArgs
    {
    }

    public class DataGridControl : System.Windows.Controls.DataGrid
    {
        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register(
            "ReadOnly", typeof(bool), typeof(DataGridControl),
            new FrameworkPropertyMetadata(false, (d, e) => ((DataGridControl)d).IsReadOnly = (bool)e.NewValue));

        private readonly ColumnCollection _columns;

        public DataGridControl()
        {
            _columns = new ColumnCollection(base.Columns);
        }

        /// <summary>The grid's Xceed columns; columns the grid creates itself aren't in it.</summary>
        public new ColumnCollection Columns
        {
            get { return _columns; }
        }

        public bool AutoCreateColumns
        {
            get { return AutoGenerateColumns; }
            set { AutoGenerateColumns = value; }
        }

        public bool ReadOnly
        {
            get { return (bool)GetValue(ReadOnlyProperty); }
            set { SetValue(ReadOnlyProperty, value); }
        }

        /// <summary>True from the start of a row's edit until the row is committed or cancelled.</summary>
        public bool IsBeingEdited { get; private set; }

        public new event DataGridSelectionChangedEventHandler SelectionChanged;

        /// <summary>Commits the cell and the row being edited.</summary>
        public void EndEdit()
        {
            CommitEdit(DataGridEditingUnit.Row, true);
        }

        protected override void OnBeginningEdit(DataGridBeginningEditEventArgs e)
        {
            base.OnBeginningEdit(e);
            IsBeingEdited |= !e.Cancel;
        }

        protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            base.OnCellEditEnding(e);
            var cell = e.EditingElement as Cell;
            if (cell != null)
            {
                cell.RaiseEvent(new RoutedEventArgs(Cell.EditEndingEvent, cell));
            }
        }

        protected override void OnRowEditEnding(DataGridRowEditEndingEventArgs e)
        {
            base.OnRowEditEnding(e);
            IsBeingEdited = e.Cancel;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            var handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, new DataGridSelectionChangedEventArgs());
            }
        }
    }

    /// <summary>A grid's columns, kept in step with the WPF DataGrid's own; the main column goes first.</summary>
    public class ColumnCollection : ObservableCollection<Column>
    {
        private readonly ObservableCollection<DataGridColumn> _gridColumns;

        internal ColumnCollection(ObservableCollection<DataGridColumn> gridColumns)
        {
            _gridColumns = gridColumns;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (Column column in e.OldItems)
                {
                    _gridColumns.Remove(column);
                }
            }
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                _gridColumns.Clear();
            }
            if (e.NewItems != null)
            {
                foreach (Column column in e.NewItems)
                {
                    _gridColumns.Insert(column.IsMainColumn ? 0 : _gridColumns.Count, column);
                }
            }
            base.OnCollectionChanged(e);
        }
    }

    public class DataGridCollectionViewSource : System.Windows.Data.CollectionViewSource
    {
    }
}
