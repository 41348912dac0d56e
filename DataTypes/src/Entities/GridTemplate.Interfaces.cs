/*
 * Extends GridTemplate with grid-facing members: it exposes its column, row and empty-cell
 * relations as interface lists, keeps its own per-object edit state, and derives status text and
 * time ranges from stored fields. GridTimes rebuilds one cached list from the non-deleted rows on
 * each read, sorted by time and split wherever a row's successor starts more than one interval
 * later. IsChanged and the active counts read EntityStateTracker on the template and on its
 * children. The Add and Remove methods type-check their argument, while the GridEntity...Add and
 * Remove methods pass the result of an as cast straight to the relation.
 */
namespace Dorvolor.DataTypes.Entities {
	
	#region usings
	using System.Linq;
	using Dorvolor.DataTypes.GridInterfaces; 
	using Helpers;
	using DataClasses;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	#endregion

	/// <summary>
	/// GridTemplate Class
	/// </summary>
	public partial class GridTemplate {

		#region Fields

		/// <summary>
		/// Starts Unchanged; only the EntityStateTracker setter changes it.
		/// </summary>
		private EntityState _entityState = EntityState.Unchanged;

		#endregion
		#region IDataContractInterface
		
		public string DescriptionAndStatus {
			get {
				// 0 gives the Active text and any other value gives Inactive, so a stored 2 reads
				// Inactive here while IsInactive returns false for it.
				if (this.gtInactive == 0) {
					return String.Format("{0} ({1})", 
						this.gtName, DataTypes.Messages.Active);
				}
				else {
					return String.Format("{0} ({1})", 
						this.gtName, DataTypes.Messages.Inactive);	
				}
			}
		}
		#endregion
		#region EntityProperties

		/// <summary>
		/// Creates a list of time ranges from the grid rows. A new range starts wherever the rows leave a gap.
		/// </summary>
		public List<TimeRange> GridTimes {
			get {
				// Rebuilt on every read into the same list instance, so a list kept from an
				// earlier read is cleared and refilled by the next one.
				this.GenerateTimeRanges();
				return this._timeRanges;
			}
		}

		public bool IsChanged {
			get {
				// The template is checked first, then columns, rows and empty cells; the first
				// entry that is not Unchanged returns true, and Deleted children count as changes.
				if (this.EntityStateTracker != EntityState.Unchanged) {
					return true;
				}

				GridColumn changedColumn = this.GridColumns.FirstOrDefault(
					col => col.EntityStateTracker != EntityState.Unchanged);
				if (changedColumn != null) {
					return true;
				}

				GridRow changedRow = this.GridRows.FirstOrDefault(
					row => row.EntityStateTracker != EntityState.Unchanged);
				if (changedRow != null) {
					return true;
				}

				GridEmptyCell changedCell = this.GridEmptyCells.FirstOrDefault(
					cell => cell.EntityStateTracker != EntityState.Unchanged);
				if (changedCell != null) {
					return true;
				}

				return false;
			}
		}

		private List<GridNote> _notes;
		public List<GridNote> Notes {
			get {
				// Created on first read; with no DataMember, the list is not carried by the data
				// contract.
				if (this._notes == null) {
					this._notes = new List<GridNote>();
				}
				return this._notes;
			}
		}

		public string OfficeName { get; set; }
		public string OrthodontistName { get; set; }

		public bool IsInactive {
			get {
				return this.gtInactive == 1;
			}
			set {
				if (value) {
					this.gtInactive = 1;
				}
				else {
					this.gtInactive = 0;
				}
			}
		}

		private List<TimeRange> _timeRanges;
		/// <summary>
		/// Keeps an open range dt and closes it at a row whose successor starts more than
		/// gtInterval minutes later, ending it gtInterval minutes after that row. With gtInterval
		/// 15 and rows 8:00, 8:15, 8:30 and 9:00, the check 9:00 &gt; 8:45 closes 8:00-8:45, and
		/// the last row then yields 9:00-9:15.
		/// </summary>
		private void GenerateTimeRanges() {

			if (this._timeRanges == null) {
				this._timeRanges = new List<TimeRange>();
			}
			this._timeRanges.Clear();

			if (this.GridRows.Count == 0) {
				return;
			}

			List<GridRow> rows = new List<GridRow>(this.GridRows);
			// Deleted rows are dropped before sorting, so they neither start nor bridge a range;
			// if all rows are deleted the result stays empty.
			rows = rows.FindAll(row => row.EntityStateTracker != EntityState.Deleted);
			rows.Sort(delegate(GridRow row1, GridRow row2) 
			{ return TimeSpan.Compare(row1.Time, row2.Time); });

			// accumulate a range of times
			TimeRange dt = null;
			for (int i = 0; i < rows.Count; i++) {
				GridRow row = rows[i];
				TimeSpan time = row.Time;
				TimeSpan nextTime;
				// The last row gets a successor one minute past the interval, which always passes
				// the test below and so closes the final range.
				if (i == rows.Count - 1) {
					// looking at the last row
					nextTime = time + TimeSpan.FromMinutes(this.gtInterval + 1);
				}
				else {
					nextTime = rows[i + 1].Time;
				}
				if (dt == null) {
					dt = new TimeRange { 
						StartTime = time,
					};
				}
				// A gap exactly equal to gtInterval keeps the range open; rows with equal times
				// also stay together.
				if (nextTime > time.Add(TimeSpan.FromMinutes(this.gtInterval))) {
					// large gap detected
					dt.EndTime = time.Add(TimeSpan.FromMinutes(this.gtInterval));
					this._timeRanges.Add(dt);
					dt = null;
				}
			}
		}

		/// <summary>
		/// Other IGridColumn implementations are skipped silently; AddGridCell, AddRow and the
		/// Remove methods apply the same check for their own types.
		/// </summary>
		public void AddColumn(IGridColumn column) {
			if (column is GridColumn) {
				this.GridColumns.Add(column as GridColumn);
			}
		}

		public void AddGridCell(IGridCell cell) {
			if (cell is GridEmptyCell) {
				this.GridEmptyCells.Add(cell as GridEmptyCell);
			}
		}

		public void AddRow(IGridRow row) {
			if (row is GridRow) {
				this.GridRows.Add(row as GridRow);
			}
		}
		
		/// <summary>
		/// Builds the template regions and the open start regions of this template.
		/// </summary>
		/// <returns>List of template regions</returns>
		public List<IGridTemplateRegion> CreateTemplateRegions() {
			// Template regions come before open start regions in the result.
			List<IGridTemplateRegion> ret = new List<IGridTemplateRegion>();

			ret.AddRange(GridRegionHelper.CreateTemplateRegions(this));
			ret.AddRange(GridRegionHelper.CreateOpenStartRegions(this));

			return ret;
		}

		public void RemoveColumn(IGridColumn column) {
			if (column is GridColumn) {
				this.GridColumns.Remove(column as GridColumn);  
			}
		}
		public void RemoveGridCell(IGridCell cell) {
			if (cell is GridEmptyCell) {
				this.GridEmptyCells.Remove(cell as GridEmptyCell);
			}
		}

		public void RemoveRow(IGridRow row) {
			if (row is GridRow) {
				this.GridRows.Remove(row as GridRow);
			}
		}
		#endregion
		#region IGridTemplateBase

		public int TemplateId {
			get {
				return gtid;
			}
			set {
			}
		}

		public int TimeUnits {
			get {
				return this.gtInterval;
			}
			set {
				ReportPropertyChanging("TimeUnits");
				// Narrowed without a check; in the default unchecked context 40000 becomes -25536.
				this.gtInterval = (short)value;
				ReportPropertyChanged("TimeUnits");
			}
		}

		public List<IGridColumn> Columns {
			get {
				// A new list on each read, so edits to it leave GridColumns untouched; Rows and
				// EmptyCells behave the same way.
				return this.GridColumns.Cast<IGridColumn>().ToList();
			}
			set {
			}
		}

		public List<IGridRow> Rows {
			get {
				return this.GridRows.Cast<IGridRow>().ToList();
			}
			set {
			}
		}

		public DateTime Date { 
			get { 
				return DateTime.Now; 
			}
			set {
			}
		}

		public List<IGridCell> EmptyCells {
			get {
				return this.GridEmptyCells.Cast<IGridCell>().ToList();
			}
			set {
			}
		}

		private ushort _columnOffset = 0;
		/// <summary>
		/// DataMember without an EDM mapping: it is serialized, but it is not one of the entity's
		/// mapped properties.
		/// </summary>
		[DataMember]
		public ushort ColumnOffset {
			get {
				return this._columnOffset;
			}
			set {
				this._columnOffset = value;
			}
		}

		#endregion
		#region IGridTemplate

		public int? TemplateColor {
			get {
				return this.gtTemplateColor;
			}
			set {
				this.gtTemplateColor = value;
			}
		}

		public string TemplateName {
			get {
				return this.gtName;
			}
			set {
				this.gtName = value;
			}
		}

		#endregion
		#region Helper Properties
		public int GridEntityCellsTotalCount {
			get {
				return this.GridEmptyCells.Count;
			}
		}

		public int GridEntityCellsActiveCount {
			get {
				// Excludes cells whose EntityStateTracker is Deleted, unlike the total count; the
				// column and row counts below split the same way.
				return this.GridEmptyCells.ToList().FindAll(
					cell => cell.EntityStateTracker != EntityState.Deleted).Count;
			}
		}

		public IEnumerable<IGridCell> GridEntityCellEnumerator {
			get {
				return this.GridEmptyCells.Cast<IGridCell>();
			}
		}

		public List<IGridCell> GridEntityCellsList {
			get {
				return this.GridEntityCellEnumerator.ToList();
			}
		}

		public void GridEntityCellsAdd(IGridCell cellToAdd) {
			this.GridEmptyCells.Add(cellToAdd as GridEmptyCell);
		}

		public void GridEntityCellsRemove(IGridCell cellToRemove) {
			this.GridEmptyCells.Remove(cellToRemove as GridEmptyCell);
		}

		public int GridEntityColumnsTotalCount {
			get {
				return this.GridColumns.Count;
			}
		}

		public int GridEntityColumnsActiveCount {
			get {
				return this.GridColumns.ToList().FindAll(
					col => col.EntityStateTracker != EntityState.Deleted).Count;
			}
		}

		public IEnumerable<IGridColumn> GridEntityColumnEnumerator {
			get {
				return this.GridColumns.Cast<IGridColumn>();
			}
		}

		public List<IGridColumn> GridEntityColumnsList {
			get {
				return this.GridEntityColumnEnumerator.ToList();
			}
		}

		public void GridEntityColumnsAdd(IGridColumn columnToAdd) {
			this.GridColumns.Add(columnToAdd as GridColumn);
		}

		public List<GridColumn> AddedColumns {
			get {
				List<GridColumn> newColumns = new List<GridColumn>();
				foreach (GridColumn column in this.GridColumns) {
					// A null EntityKey selects the column, whatever its EntityStateTracker says.
					if (column.EntityKey == null) {
						newColumns.Add(column);
					}
				}

				return newColumns;
			}
		}
		public void GridEntityColumnsRemove(IGridColumn columnToRemove) {
			this.GridColumns.Remove(columnToRemove as GridColumn);
		}

		public int GridEntityRowsTotalCount {
			get {
				return this.GridRows.Count;
			}
		}

		public int GridEntityRowsActiveCount {
			get {
				return this.GridRows.ToList().FindAll(
					row => row.EntityStateTracker != EntityState.Deleted).Count;
			}
		}

		public IEnumerable<IGridRow> GridEntityRowEnumerator {
			get {
				return this.GridRows.Cast<IGridRow>();
			}
		}

		public List<IGridRow> GridEntityRowsList {
			get {
				return this.GridEntityRowEnumerator.ToList();
			}
		}

		public void GridEntityRowsAdd(IGridRow rowToAdd) {
			this.GridRows.Add(rowToAdd as GridRow);
		}

		public void GridEntityRowsRemove(IGridRow rowToRemove) {
			this.GridRows.Remove(rowToRemove as GridRow);
		}

		#endregion
		#region IDataTrackerEntity

		/// <summary>
		/// Separate from the EntityState that EntityObject maintains; IsChanged and the active
		/// counts read this one.
		/// </summary>
		[DataMember]
		public EntityState EntityStateTracker {
			get { return this._entityState; }
			set { this._entityState = value; }
		}
		
		/// <summary>
		/// No initializer, so null until assigned.
		/// </summary>
		[DataMember]
		public List<ChangedEntityReferenceHelper> ChangedReferences {
			get;
			set;
		}
		
		#endregion
	}
}
