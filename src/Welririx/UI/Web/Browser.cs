using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	/// <summary>
	/// The search panel of a browser: DoSearch gives the rows the browser lists.
	/// </summary>
	public class BrowserSearchApplet : VisualApplet
	{
		public virtual Result DoSearch(out DataSetPager data)
		{
			DBOperativeCollection select = new DBOperativeCollection();
			DBOperativeCollection where = new DBOperativeCollection();
			Result result = GetSearchParams(select, where, null, false);
			result += GetSearchResults(out data, select, where);
			return result;
		}

		public virtual Result GetSearchParams(DBOperativeCollection oSelect, DBOperativeCollection oWhere, DBOperativeCollection orderBy, bool bKeysOnly)
		{
			return Result.Success;
		}

		/// <summary>
		/// Also lists the panel's bound search fields that belong to the searched component, so
		/// the rows show what the user searched by.
		/// </summary>
		public override Result GetSearchResults(out DataSetPager pager, DBOperativeCollection select, DBOperativeCollection where)
		{
			IDOperativeByCommonID first = select.Count > 0 ? select[0] as IDOperativeByCommonID : null;
			if (first != null)
			{
				string root = first.Path.Split('.')[0];
				foreach (AppletControl control in Controls<AppletControl>())
				{
					string bind = control.Bind ?? "";
					int dot = bind.IndexOf('.');
					object comp = dot < 0 ? null : CompList.GetByID(bind.Substring(0, dot));
					if (comp != null && comp.GetType().Name == root)
						select.Add(new IDOperativeByCommonID(first.Module, root + bind.Substring(dot)));
				}
			}
			return base.GetSearchResults(out pager, select, where);
		}
	}

	/// <summary>
	/// The detail panel of a browser, filled for the selected row by InitViewEx.
	/// </summary>
	public class BrowserDetailApplet : VisualApplet
	{
		public virtual Result InitViewEx(object key, string strUccControl)
		{
			return Result.Success;
		}
	}

	/// <summary>
	/// The browser: one view (Browser.ascx) with a search applet's panel, the rows of its
	/// search, and a detail applet's panel that shows the selected row.
	/// </summary>
	public class BrowserApplet : VisualApplet
	{
		private const string m_RESULTS = "gridResults";
		private VisualApplet m_Search;
		private VisualApplet m_Detail;

		protected override string PageUrl
		{
			get { return "/Browser.ascx"; }
		}

		public Result InitView(string searchMoniker, string detailMoniker)
		{
			Result result = Create(searchMoniker, this, null, null, Page, out m_Search);
			result += Create(detailMoniker, this, null, null, Page, out m_Detail);
			m_Search.Host = this;
			m_Detail.Host = this;
			result += SetViewPage(PageUrl);
			return result;
		}

		internal override VisualApplet Embedded(string slot)
		{
			return slot == "Search" ? m_Search : m_Detail;
		}

		public Result Search()
		{
			DataSetPager pager;
			Result result = ((BrowserSearchApplet)m_Search).DoSearch(out pager);
			((GridState)GetControlValue(GetDecoratedName(m_RESULTS))).Fill(pager);
			return result;
		}

		public Result ShowDetail()
		{
			GridState results = (GridState)GetControlValue(GetDecoratedName(m_RESULTS));
			return ((BrowserDetailApplet)m_Detail).InitViewEx(results.SelectedKey, "uccDetail");
		}
	}
}
