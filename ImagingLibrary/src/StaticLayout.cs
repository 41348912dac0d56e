/*
 * Models a fixed grid of RowCount by ColumnCount cells whose items each start at a row and column
 * and may span several cells, plus a single-image and a comparison variant. Two kinds of lookup
 * differ: GetItemFromRowColumn and RemoveLayoutItemAt match only an item's starting cell, while
 * GetItemByLocation and IsLocationOccupied also count cells covered by spans. FillWithDummyItems
 * uses the span-aware check to put placeholders without an image type into uncovered cells.
 * RemoveInvalidItems drops items starting outside the grid or of type Item without an image type,
 * and VerifyItems clamps spans and size percentages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows;
using System.Runtime.Serialization;

namespace ImagingLibrary
{
    [DataContract]
    public class StaticLayout : Layout
    {
        /// <summary>
        /// Backing fields for RowCount and ColumnCount; assigning them directly bypasses the change
        /// notification raised by the setters.
        /// </summary>
        protected int _rowCount;
        protected int _columnCount;

        [DataMember]
        public int RowCount
        {
            get { return this._rowCount; }
            set
            {
                if (value != _rowCount)
                {
                    this._rowCount = value;
                    this.NotifyPropertyChanged("RowCount");
                }
            }
        }

        [DataMember]
        public int ColumnCount
        {
            get { return this._columnCount; }
            set
            {
                if (value != _columnCount)
                {
                    _columnCount = value;
                    this.NotifyPropertyChanged("ColumnCount");
                }
            }
        }

        [DataMember]
        public int Margin { get; set; }

        [DataMember]
        public List<StaticLayoutItem> LayoutItems { get; set; }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public StaticLayout()
        {
        }

        /// <summary>
        /// Passes -1 as the id and otherwise delegates to the full constructor.
        /// </summary>
        public StaticLayout(string name, bool isTxChartLayout, int rows, int cols, bool isStretchToFit, bool isEqualRowHeights, ImageControlType controlType)
            : this(-1, name, isTxChartLayout, rows, cols, isStretchToFit, isEqualRowHeights, controlType)
        {
        }

        public StaticLayout(int id, string name, bool isTxChartLayout, int rows, int cols, bool isStretchToFit, bool isEqualRowHeights, ImageControlType controlType)
            : base(id, name, isTxChartLayout)
        {
            // Starts with an empty item list; cells get placeholders only when FillWithDummyItems
            // runs.
            this.LayoutItems = new List<StaticLayoutItem>();
            this.RowCount = rows;
            this.ColumnCount = cols;
            this.Margin = 0;
            this.IsStretchToFit = isStretchToFit;
            this.IsEqualRowHeights = isEqualRowHeights;
            this.ControlType = controlType;
        }

        /// <summary>
        /// Get the ImageType's Id from the StaticLayoutItem at a specific row and column
        /// </summary>
        /// <param name="row">The row to look in</param>
        /// <param name="column">The column to look in</param>
        /// <returns>The ImageType's Id</returns>
        public int GetTypeIdFromRowColumn(int row, int column)
        {
            StaticLayoutItem item = this.GetItemFromRowColumn(row, column);
            // Returns -1 when no item starts at that cell or the item found has a null
            // ImageType.
            if (item != null && item.ImageType != null) return item.ImageType.Id;
            else return -1;
        }

        public StaticLayoutItem GetItemFromRowColumn(int row, int column)
        {
            // Matches only an item's starting cell, so a cell covered by another item's span
            // returns null here but not from GetItemByLocation; null entries are skipped.
            foreach (StaticLayoutItem item in this.LayoutItems)
            {
                if (item != null && item.Row == row && item.Column == column) return item;
            }
            return null;
        }

        public void RemoveLayoutItemAt(int row, int col)
        {
            // Removes at most one item, the first whose starting cell is exactly (row, col); an
            // item that only spans over that cell stays.
            for (int i = 0; i < this.LayoutItems.Count; i++)
            {
                StaticLayoutItem li = this.LayoutItems[i];
                if (li != null && li.Row == row && li.Column == col)
                {
                    this.LayoutItems.RemoveAt(i);
                    break;
                }
            }
        }

        public override void VerifyItems()
        {
            foreach (StaticLayoutItem item in this.LayoutItems)
            {
                // Shrinks spans so an item ends at the grid edge, e.g. RowCount 3 with Row 1 and
                // RowSpan 4 gives RowSpan 2; item positions are never moved.
                if (item.Row + item.RowSpan > this.RowCount) item.RowSpan = this.RowCount - item.Row;
                if (item.Column + item.ColumnSpan > this.ColumnCount) item.ColumnSpan = this.ColumnCount - item.Column;
                // Width and height percentages are clamped into the range 0 to 100.
                if (item.StaticWidthPercent < 0) item.StaticWidthPercent = 0;
                if (item.StaticWidthPercent > 100) item.StaticWidthPercent = 100;
                if (item.StaticHeightPercent < 0) item.StaticHeightPercent = 0;
                if (item.StaticHeightPercent > 100) item.StaticHeightPercent = 100;
            }
        }

        /// <summary>
        /// Remove any image types which reside outside of the grid
        /// </summary>
        public override void RemoveInvalidItems()
        {
            // Iterates backwards so removals do not skip items; an item is dropped if its start
            // lies outside the grid, e.g. Row 3 when RowCount is 3, or if it is an Item-type entry
            // with no image type.
            for (int i = this.LayoutItems.Count - 1; i >= 0; i--)
            {
                StaticLayoutItem item = this.LayoutItems[i];
                if (item.Row >= this.RowCount || item.Column >= this.ColumnCount || (item.ItemType == StaticLayoutItemType.Item && item.ImageType == null))
                    this.LayoutItems.RemoveAt(i);
            }
        }

        /// <summary>
        /// Fills the layout with all the grid slots so the editor knows which ones are free
        /// </summary>
        public override void FillWithDummyItems()
        {
            // Uses the span-aware check, and items added during the loop count too, so each
            // uncovered cell gets one placeholder; e.g. in a 2×2 grid with one item at (0,0)
            // spanning two columns, placeholders go only to (1,0) and (1,1).
            for (int r = 0; r < this.RowCount; r++)
            {
                for (int c = 0; c < this.ColumnCount; c++)
                {
                    if (!IsLocationOccupied(r, c))
                    {
                        this.LayoutItems.Add(new StaticLayoutItem(r, c, 1, 1, null));
                    }
                }
            }
        }

        /// <summary>
        /// Check if there's already a LayoutItem at a grid placement
        /// </summary>
        /// <param name="row">The row to look at</param>
        /// <param name="col">The column to look at</param>
        /// <returns>True if the location is occupied</returns>
        public bool IsLocationOccupied(int row, int col)
        {
            return GetItemByLocation(row, col) != null;
        }

        /// <summary>
        /// Get the item which resides at a grid location
        /// </summary>
        /// <param name="row">The row to look at</param>
        /// <param name="col">The column to look at</param>
        /// <returns>The LayoutItem at the location</returns>
        public StaticLayoutItem GetItemByLocation(int row, int col)
        {
            foreach (StaticLayoutItem item in this.LayoutItems)
            {
                // Rows map to X and columns to Y, with width and height of span minus one because
                // Rect.Contains includes its edges; e.g. Row 1, Column 2, RowSpan 2, ColumnSpan 1
                // gives Rect(1,2,1,0), covering cells (1,2) and (2,2). The first covering item in
                // list order wins.
                Rect itemRect = new Rect(item.Row, item.Column, item.RowSpan - 1, item.ColumnSpan - 1);
                if (itemRect.Contains(row, col)) return item;
            }
            return null;
        }

        public int GetNextImportOrder()
        {
            // Returns one more than the highest ImportOrder among items whose image type is not a
            // logo; orders of 0 or below never raise the maximum, so with none it returns 1. E.g.
            // orders 1 and 3 plus a logo at 5 give 4.
            int max = 0;
            foreach (StaticLayoutItem sli in this.LayoutItems)
            {
                if (sli.ImportOrder > max && sli.ImageType != null && !sli.ImageType.IsLogo) max = sli.ImportOrder;
            }
            return max + 1;
        }

        public void SortItemsByImportOrder()
        {
            // Selection sort by ascending ImportOrder over all items, including those without an
            // image type; the strict comparison picks the earliest of equal values each pass. E.g.
            // orders 3,1,2 become 1,3,2 and then 1,2,3 after two swaps.
            for (int i = 0; i < this.LayoutItems.Count; i++)
            {
                int curLow = int.MaxValue;
                int curLowIndex = i;
                for (int j = i; j < this.LayoutItems.Count; j++)
                {
                    if (this.LayoutItems[j].ImportOrder < curLow)
                    {
                        curLow = this.LayoutItems[j].ImportOrder;
                        curLowIndex = j;
                    }
                }
                if (i != curLowIndex) this.SwapLayoutItems(i, curLowIndex);
            }
        }

        private void SwapLayoutItems(int index1, int index2)
        {
            StaticLayoutItem index1LayoutItem = this.LayoutItems[index1];
            this.LayoutItems[index1] = this.LayoutItems[index2];
            this.LayoutItems[index2] = index1LayoutItem;
        }

        /// <summary>
        /// Find the StaticLayoutItem which contains the provided type
        /// </summary>
        /// <param name="imageType">The type of image we are looking for</param>
        /// <returns>The layout item containing it</returns>
        public StaticLayoutItem GetLayoutItemByImageType(Dorvolor.DataTypes.ImagingClasses.ImageType imageType)
        {
            if (this.LayoutItems == null) return null;
            // Returns the first match by Id; items in the list with a null ImageType are skipped.
            return LayoutItems.Find(delegate (StaticLayoutItem li) { return li.ImageType != null && li.ImageType.Id == imageType.Id; });
        }

        /// <summary>
        /// Gathers image types in current list order, skipping items without one.
        /// </summary>
        public override List<Dorvolor.DataTypes.ImagingClasses.ImageType> GetImageTypes()
        {
            List<Dorvolor.DataTypes.ImagingClasses.ImageType> list = new List<Dorvolor.DataTypes.ImagingClasses.ImageType>();
            foreach (StaticLayoutItem item in this.LayoutItems)
            {
                if(item.ImageType != null)
                    list.Add(item.ImageType);
            }
            return list;
        }

        /// <summary>
        /// Removes all items, placeholders included; RowCount and ColumnCount are unchanged.
        /// </summary>
        public override void Clear()
        {
            this.LayoutItems.Clear();
        }
    }

    /// <summary>
    /// A 1×1 StaticLayout holding one item at cell (0,0) for the given image type.
    /// </summary>
    [DataContract]
    public class SingleImageLayout : StaticLayout
    {        
        /// <summary>
        /// Reads the first list entry, so it throws once the list is empty, e.g. after Clear.
        /// </summary>
        public StaticLayoutItem LayoutItem
        {
            get { return this.LayoutItems[0]; }
        }

        public SingleImageLayout(Dorvolor.DataTypes.ImagingClasses.ImageType imageType)
            : base("Single Image Layout", false, 1, 1, false, false, ImageControlType.ImageControl)
        {
            this.LayoutItems.Add(new StaticLayoutItem(0, 0, imageType, 1));
        }
    }

    /// <summary>
    /// Adds no behaviour of its own; the shorter constructor passes -1 as the id.
    /// </summary>
    [DataContract]
    public class ComparisonLayout : StaticLayout
    {
        public ComparisonLayout(string name, bool isTxChartLayout, int rows, int cols, bool isStretchToFit, bool isEqualRowHeights, ImageControlType controlType)
            : base(-1, name, isTxChartLayout, rows, cols, isStretchToFit, isEqualRowHeights, controlType)
        {
        }
        public ComparisonLayout(int id, string name, bool isTxChartLayout, int rows, int cols, bool isStretchToFit, bool isEqualRowHeights, ImageControlType controlType)
            : base(id, name, isTxChartLayout, rows, cols, isStretchToFit, isEqualRowHeights, controlType)
        {
        }
    }
}
