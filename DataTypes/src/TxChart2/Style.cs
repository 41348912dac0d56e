/*
 * Carries a style record as plain auto-properties with no logic of its own: id, name, description,
 * inactive flag, color theme, position, date, and its rows with a view over them.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;

namespace Dorvolor.DataTypes.TxChart2
{
	public class Style : IStyle
	{
		public int Id { get; set; }
		public string Descr { get; set; }
		public Boolean Inactive { get; set; }
		public Int32 ColorThemeId { get; set; }
		public Int16 Position { get; set; }
		public String StyleName { get; set; }
		/// <summary>
		/// Not created here, so Rows stays null until a caller assigns a collection.
		/// </summary>
		public ObservableCollection<IRow> Rows { get; set; }
		public ICollectionView RowsView { get; set; }
		public DateTime Date { get; set; }

		public void Cleanup()
		{
		}

		public void RemoveRow(IRow item)
		{
		}

		public void AddRow(IRow item)
		{
		}
	}
}
