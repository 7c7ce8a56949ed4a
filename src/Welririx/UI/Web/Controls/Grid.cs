using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A column of a grid: the property path (Bind) of its cells, relative to a row's component
	/// or a search result's column name. Lookup names the rule of the new-row cell's button,
	/// raised with the source "grid!column"; the button shows only when the applet has that rule
	/// (a view shared by two applets may name a rule of one of them).
	/// </summary>
	public class GridColumn : Control
	{
		public string Bind { get; set; }
		public string HeaderText { get; set; }
		public bool ReadOnly { get; set; }
		public string Lookup { get; set; }
	}

	/// <summary>
	/// A table of rows from the collection named by Bind ("Parcel.ParcelDistricts"), from the
	/// components given to AddData, or from a search result. Rows are keyed by KeyBind (else the
	/// component's primary key or the result's first column); KeyType="String" gives text keys.
	/// Its rules: AddRule (the new-row editor), UpdateRule and DeleteRule (a row's buttons),
	/// SelectRule (a row's link); ZoomApplet opens an info viewer for a row, ZoomRule gets the
	/// row's key.
	/// </summary>
	public class Grid : AppletControl
	{
		#region Fields
		private IEnumerable m_Items;
		#endregion

		#region Properties
		public string KeyBind { get; set; }
		public string KeyType { get; set; }
		public string Title { get; set; }
		public bool Selectable { get; set; }
		public bool SingleSelect { get; set; }
		public bool AllowAdd { get; set; }
		public bool AllowUpdate { get; set; }
		public bool AllowDelete { get; set; }
		public string AddRule { get; set; }
		public string UpdateRule { get; set; }
		public string DeleteRule { get; set; }
		public string SelectRule { get; set; }
		public string ZoomApplet { get; set; }
		public string ZoomRule { get; set; }

		internal GridState State
		{
			get { return (GridState)Applet.ControlValues[PostName]; }
		}
		#endregion

		public Result AddData(IEnumerable items)
		{
			m_Items = items;
			return Result.Success;
		}

		#region Events
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (Applet == null)
				return;
			GridState state = Applet.ControlValues[PostName] as GridState ?? new GridState();
			state.Bind = Bind;
			state.Columns = new GridState.GridColumnCollection();
			foreach (Control control in Controls)
			{
				if (control is GridColumn)
					state.Columns.Add((GridColumn)control);
			}
			Applet.ControlValues[PostName] = state;
		}

		/// <summary>
		/// Takes the posted selection and new-row editor, and the row of this grid's event.
		/// </summary>
		internal override void ReadPost(NameValueCollection form)
		{
			if (form[PostName + "$p"] == null)
				return;
			GridState state = State;
			state.AddedRows.Clear();
			state.UpdatedRows.Clear();
			state.DeletedKeys.Clear();
			state.Selected.Clear();
			foreach (string index in form.GetValues(PostName + "$sel") ?? new string[0])
				state.Selected.Add(state.Rows[int.Parse(index)].Key);
			foreach (GridColumn column in state.Columns)
			{
				string value = form[PostName + "$new$" + column.ID];
				if (value != null)
					state.Editor[column.ID] = value;
			}
			if ((form["__src"] ?? "").Split('!')[0] != ClientID)
				return;
			string arg = form["__arg"];
			GridState.GridRow row = string.IsNullOrEmpty(arg) ? null : state.Rows[int.Parse(arg)];
			switch (form["__evt"])
			{
				case "add":
					state.AddedRows.Add(state.NewRow(null, delegate(GridColumn column) { return state.Editor[column.ID]; }));
					break;
				case "update":
					state.UpdatedRows.Add(state.NewRow(row.Key, delegate(GridColumn column) { return form[PostName + "$" + arg + "$" + column.ID] ?? row.Cells[column.ID].Value; }));
					break;
				case "delete":
					state.DeletedKeys.Add(row.Key);
					break;
				case "select":
				case "zoom":
					state.Selected.Clear();
					state.Selected.Add(row.Key);
					break;
			}
		}

		/// <summary>
		/// A zoom opens ZoomApplet with the row's key and the first column as zoom column (the
		/// viewer takes the grid's keys for Next and Previous), and reads the rows again when it
		/// closes; or it gives the key to ZoomRule. Other events run the posted rule, which reads
		/// the grid's state.
		/// </summary>
		internal override Result Raise(string evt, string rule, string arg)
		{
			if (evt == "zoom" && ZoomApplet != null)
			{
				Component rows = Source() as Component;
				return Applet.CallChildApplet(ZoomApplet, delegate { if (rows != null) rows.Reset(); return Result.Success; }, State.SelectedKey, State.Columns[0].ID);
			}
			if (evt == "zoom")
				return Applet.Invoke(rule, State.SelectedKey);
			return Applet.Invoke(rule);
		}
		#endregion

		#region Rows
		private IEnumerable Source()
		{
			if (m_Items != null)
				return m_Items;
			int dot = Bind == null ? -1 : Bind.IndexOf('.');
			if (dot > 0)
			{
				IComponent comp = Applet.CompList.GetByID(Bind.Substring(0, dot));
				return comp == null ? null : comp.GetProperty(Bind.Substring(dot + 1)) as IEnumerable;
			}
			return State.Data == null ? null : State.Data.Rows;
		}

		/// <summary>
		/// Reads the rows from the source, with each column's type for the values posted back.
		/// </summary>
		private void LoadRows(GridState state)
		{
			IEnumerable source = Source();
			state.Rows.Clear();
			state.Types.Clear();
			if (state.Columns.Count == 0 && state.Data != null && m_Items == null && Bind == null)
			{
				foreach (DataColumn column in state.Data.Columns)
					state.Columns.Add(new GridColumn { ID = column.ColumnName, Bind = column.ColumnName, HeaderText = column.ColumnName.Substring(column.ColumnName.IndexOf('.') + 1), ReadOnly = true });
			}
			object prototype = Prototype(source);
			foreach (GridColumn column in state.Columns)
				state.Types[column.ID] = ColumnType(prototype, column.Bind);
			if (source == null)
				return;
			foreach (object item in source)
			{
				DataRow dataRow = item as DataRow;
				IComponent comp = item as IComponent;
				object key = dataRow != null ? dataRow[KeyBind ?? dataRow.Table.Columns[0].ColumnName] : KeyBind != null ? comp.GetProperty(KeyBind) : comp.PrimaryKey;
				if (key is long)
					key = Convert.ToInt32(key);
				if (KeyType == "String")
					key = Convert.ToString(key);
				// A row not saved yet has no key of its own; its component tells it apart.
				if (comp != null && Component.IsEmptyValue(key))
					key = comp;
				state.Rows.Add(state.NewRow(key, delegate(GridColumn column)
				{
					if (column.Bind == null)
						return null;
					if (dataRow != null)
						return dataRow.Table.Columns.Contains(column.Bind) && !(dataRow[column.Bind] is DBNull) ? dataRow[column.Bind] : null;
					return comp.GetProperty(column.Bind);
				}));
			}
		}

		/// <summary>
		/// A row of the source, or a new item of the collection's type, to learn the columns'
		/// types from; a search result's table gives its own columns.
		/// </summary>
		private object Prototype(IEnumerable source)
		{
			if (source is DataRowCollection)
				return State.Data;
			if (source == null)
				return null;
			foreach (object item in source)
				return item;
			for (Type type = source.GetType(); type != null; type = type.BaseType)
			{
				if (type.IsGenericType)
				{
					Type element = Component.ClassOf(type.GetGenericArguments()[0]);
					return element == null ? null : Activator.CreateInstance(element);
				}
			}
			return null;
		}

		private static Type ColumnType(object prototype, string bind)
		{
			if (prototype == null || bind == null)
				return null;
			DataTable table = prototype as DataTable;
			if (table != null)
				return table.Columns.Contains(bind) ? table.Columns[bind].DataType : null;
			int dot = bind.LastIndexOf('.');
			object owner = dot < 0 ? prototype : ((IComponent)prototype).GetProperty(bind.Substring(0, dot));
			System.Reflection.PropertyInfo property = owner == null ? null : owner.GetType().GetProperty(bind.Substring(dot + 1));
			return property == null ? null : property.PropertyType;
		}
		#endregion

		#region Rendering
		protected override void Render(HtmlTextWriter writer)
		{
			GridState state = State;
			LoadRows(state);
			Page page = (Page)Page;
			bool zoom = ZoomApplet != null || ZoomRule != null;
			writer.Write("<input type=\"hidden\" name=\"{1}$p\" value=\"1\"/><table class=\"w-grid\" id=\"{0}\">", ClientID, PostName);
			if (Title != null)
				writer.Write("<caption>{0}</caption>", Encode(Title));
			writer.Write("<tr>{0}{1}", Selectable ? "<th></th>" : "", zoom || SelectRule != null ? "<th></th>" : "");
			foreach (GridColumn column in state.Columns)
			{
				if (column.Visible)
					writer.Write("<th>{0}<span class=\"w-msg\">{1}</span></th>", Encode(column.HeaderText ?? column.ID), Encode(page.Messages[ClientID + "!" + column.ID]));
			}
			writer.Write("</tr>");
			for (int i = 0; i < state.Rows.Count; i++)
			{
				GridState.GridRow row = state.Rows[i];
				writer.Write("<tr>");
				if (Selectable)
					writer.Write("<td><input type=\"{0}\" name=\"{1}$sel\" value=\"{2}\"{3}/></td>", SingleSelect ? "radio" : "checkbox", PostName, i, state.Selected.Contains(row.Key) ? " checked=\"checked\"" : "");
				if (zoom)
					writer.Write(row.Key is IComponent ? "<td></td>" : "<td><a href=\"#\" onclick=\"{0};return false\">Open</a></td>", Post(ZoomRule, i.ToString(), "zoom"));
				else if (SelectRule != null)
					writer.Write("<td><a href=\"#\" onclick=\"{0};return false\">Select</a></td>", Post(SelectRule, i.ToString(), "select"));
				foreach (GridColumn column in state.Columns)
				{
					if (!column.Visible)
						continue;
					string text = Encode(Format(row.Cells[column.ID].Value));
					if (AllowUpdate && !column.ReadOnly)
						writer.Write("<td><input type=\"text\" name=\"{0}${1}${2}\" value=\"{3}\"/></td>", PostName, i, column.ID, text);
					else
						writer.Write("<td>{0}</td>", text);
				}
				if (AllowUpdate)
					writer.Write("<td><input type=\"button\" value=\"Save\" onclick=\"{0}\"/></td>", Post(UpdateRule, i.ToString(), "update"));
				if (AllowDelete)
					writer.Write("<td><input type=\"button\" value=\"Delete\" onclick=\"{0}\"/></td>", Post(DeleteRule, i.ToString(), "delete"));
				writer.Write("</tr>");
			}
			if (AllowAdd)
			{
				writer.Write("<tr class=\"w-new\">{0}{1}", Selectable ? "<td></td>" : "", zoom || SelectRule != null ? "<td></td>" : "");
				foreach (GridColumn column in state.Columns)
				{
					if (!column.Visible)
						continue;
					writer.Write("<td><input type=\"text\" name=\"{0}$new${1}\" value=\"{2}\"{3}/>", PostName, column.ID, Encode(Format(state.Editor[column.ID])), column.ReadOnly ? " readonly=\"readonly\"" : "");
					object[] none = new object[0];
					if (column.Lookup != null && VisualApplet.FindMethod(Applet.GetType(), column.Lookup, ref none) != null)
						writer.Write("<input type=\"button\" value=\"...\" onclick=\"w_post('{0}!{1}','{2}','','lookup')\"/>", ClientID, column.ID, column.Lookup);
					writer.Write("</td>");
				}
				writer.Write("<td><input type=\"button\" value=\"Add\" onclick=\"{0}\"/></td></tr>", Post(AddRule, "", "add"));
			}
			writer.Write("</table>");
		}
		#endregion
	}

	/// <summary>
	/// The attachments of the bound component (Bind="Parcel.ParcelAttachments"), by file name
	/// and description.
	/// </summary>
	public class AttachmentsCtl : Grid
	{
		protected override void OnInit(EventArgs e)
		{
			Controls.Add(new GridColumn { ID = "gcFileName", Bind = "Attachment.FileName", HeaderText = "File" });
			Controls.Add(new GridColumn { ID = "gcDescription", Bind = "Attachment.Description", HeaderText = "Description" });
			base.OnInit(e);
		}
	}
}
