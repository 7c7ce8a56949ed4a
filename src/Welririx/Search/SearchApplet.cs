using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Search
{
	/// <summary>
	/// A search screen: the view's fields bound under its main components are the criteria, and
	/// its first grid lists the rows found, with the columns its GridColumns name.
	/// </summary>
	public class SearchApplet : VisualApplet
	{
		private bool m_bSearchPerformFromWindow;

		/// <summary>
		/// When true, the search runs as soon as the view is shown.
		/// </summary>
		public virtual bool SearchPerformFromWindow
		{
			get { return m_bSearchPerformFromWindow; }
			set { m_bSearchPerformFromWindow = value; }
		}

		/// <summary>
		/// Adds the main components and opens the search view.
		/// </summary>
		public Result InitView(bool b, string url)
		{
			BusObjPageCollection items;
			Result result = GetMainBusObjPageCollection(out items);
			foreach (BusObjPageItem item in items)
			{
				if (CompList.GetByID(item.Bind) == null)
					CompList.Add(item.Moniker, item.Bind);
			}
			return result + SetViewPage(url);
		}

		public virtual Result GetMainBusObjPageCollection(out BusObjPageCollection BusObjColl)
		{
			BusObjColl = new BusObjPageCollection();
			return Result.Success;
		}

		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();
			if (SearchPerformFromWindow)
				result += PerformSearch();
			return result;
		}

		public virtual Result PerformSearch()
		{
			return PerformSearch(null, false);
		}

		/// <summary>
		/// Searches with the given criteria and a Like criterion for each filled field bound under
		/// a main component (also deeper paths such as Parcel.ParcelDistricts.District.Code), and
		/// fills the result grid.
		/// </summary>
		public Result PerformSearch(DBOperativeCollection criteria, bool b)
		{
			DBOperativeCollection where = new DBOperativeCollection();
			DBOperativeCollection select = new DBOperativeCollection();
			if (criteria != null)
				where.AddRange(criteria);
			BusObjPageCollection items;
			Result result = GetMainBusObjPageCollection(out items);
			string module = items[0].Moniker.Split('.')[1];
			foreach (BusObjPageItem item in items)
			{
				foreach (AppletControl control in Controls<AppletControl>())
				{
					string value = ControlValues[control.PostName] as string;
					if (control.Bind != null && control.Bind.StartsWith(item.Bind + ".") && !string.IsNullOrEmpty(value))
						where.Add(new IDOperativeByCommonID(module, control.Bind, ComparisonOperator.Like, value));
				}
			}
			GridState state = ResultGrid();
			foreach (GridColumn column in state.Columns)
			{
				if (column.Bind != null)
					select.Add(new IDOperativeByCommonID(module, column.Bind));
			}
			DataSetPager pager;
			result += GetSearchResults(out pager, select, where);
			if (result.IsSuccess)
				state.Fill(pager);
			return result;
		}

		/// <summary>
		/// The state of the view's first grid, which lists the rows found.
		/// </summary>
		protected GridState ResultGrid()
		{
			return (GridState)ControlValues[Controls<Grid>()[0].PostName];
		}
	}
}
