using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data.Paging;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// What a grid holds for its applet: the rows it showed, the selected keys, the new-row
	/// editor, and the change the last event brought (AddedRows, UpdatedRows or DeletedKeys).
	/// </summary>
	public class GridState
	{
		#region Nested types
		public class GridCell
		{
			private GridColumn m_Column;
			private object m_Value;

			internal GridCell(GridColumn column, object value)
			{
				m_Column = column;
				m_Value = value;
			}

			public GridColumn Column	{ get { return m_Column; } }
			public object Value			{ get { return m_Value; } }
		}

		public class GridCellCollection : List<GridCell>
		{
			public GridCell this[string columnId]
			{
				get { return Find(delegate(GridCell cell) { return cell.Column.ID == columnId; }); }
			}
		}

		public class GridRow
		{
			private object m_Key;
			private GridCellCollection m_Cells = new GridCellCollection();

			internal GridRow(object key)
			{
				m_Key = key;
			}

			public object Key					{ get { return m_Key; } }
			public GridCellCollection Cells		{ get { return m_Cells; } }
		}

		public class GridRowCollection : List<GridRow>
		{
		}

		public class GridColumnCollection : List<GridColumn>
		{
			public GridColumn this[string columnId]
			{
				get { return Find(delegate(GridColumn column) { return column.ID == columnId; }); }
			}
		}
		#endregion

		#region Fields
		private GridRowCollection m_AddedRows = new GridRowCollection();
		private GridRowCollection m_UpdatedRows = new GridRowCollection();
		private ArrayList m_alDeletedKeys = new ArrayList();
		internal GridRowCollection Rows = new GridRowCollection();
		internal ArrayList Selected = new ArrayList();
		internal Hashtable Editor = new Hashtable();
		internal Hashtable Types = new Hashtable();
		internal DataTable Data;
		#endregion

		#region Properties
		public string Bind { get; internal set; }
		public GridColumnCollection Columns { get; internal set; }
		public GridRowCollection AddedRows	{ get { return m_AddedRows; } }
		public GridRowCollection UpdatedRows	{ get { return m_UpdatedRows; } }
		public ArrayList DeletedKeys		{ get { return m_alDeletedKeys; } }

		public object SelectedKey
		{
			get { return Selected.Count > 0 ? Selected[0] : null; }
		}
		#endregion

		/// <summary>
		/// The selected rows' keys (as the table's keys).
		/// </summary>
		public Hashtable GetSelectedList()
		{
			Hashtable list = new Hashtable();
			foreach (object key in Selected)
				list[key] = key;
			return list;
		}

		/// <summary>
		/// Drops the last event's change and the new-row editor; the rows are read again from the
		/// grid's source when it renders. A rule may still be going through the dropped rows.
		/// </summary>
		public Result Refresh(bool b)
		{
			m_AddedRows = new GridRowCollection();
			m_UpdatedRows = new GridRowCollection();
			m_alDeletedKeys = new ArrayList();
			Editor.Clear();
			return Result.Success;
		}

		/// <summary>
		/// Lists the rows of a search, none of them selected.
		/// </summary>
		internal void Fill(DataSetPager pager)
		{
			Data = pager == null ? null : pager.Tables[0];
			Selected.Clear();
		}

		/// <summary>
		/// Sets a cell of the new-row editor ("_EDITOR_RECORD_").
		/// </summary>
		public void SetCellValue(string recordId, GridColumn column, object value)
		{
			Editor[column.ID] = value;
		}

		/// <summary>
		/// A row whose cells hold the given values as their columns' types.
		/// </summary>
		internal GridRow NewRow(object key, Func<GridColumn, object> value)
		{
			GridRow row = new GridRow(key);
			foreach (GridColumn column in Columns)
			{
				Type type = (Type)Types[column.ID];
				row.Cells.Add(new GridCell(column, type == null ? value(column) : Component.ToType(value(column), type)));
			}
			return row;
		}

		internal ArrayList Keys
		{
			get
			{
				ArrayList keys = new ArrayList();
				foreach (GridRow row in Rows)
					keys.Add(row.Key);
				return keys;
			}
		}
	}
}
