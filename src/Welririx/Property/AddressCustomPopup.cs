using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Search;
using Welririx.UI.Web;

namespace Welririx.Property
{
	/// <summary>
	/// The custom search window that OpenCustomSearchWindow opens: it shows the given view (its
	/// fields bound to search paths, its result grid), applies the optional filter, and closes with
	/// the grid's GridState.
	/// </summary>
	public class AddressCustomPopup : SearchApplet
	{
		private const string m_FILTER = "Filter";

		public override bool SearchPerformFromWindow
		{
			get { return true; }
		}

		public Result InitView(bool b1, bool b2, string url)
		{
			return InitView(b1, b2, url, null);
		}

		public Result InitView(bool b1, bool b2, string url, DBOperativeCollection filter)
		{
			SaveStateValue(m_FILTER, filter);
			return SetViewPage(url);
		}

		public override Result PerformSearch()
		{
			return PerformSearch((DBOperativeCollection)GetStateValue(m_FILTER), false);
		}

		/// <summary>
		/// The searched component is the one the result grid's first column is bound under.
		/// </summary>
		public override Result GetMainBusObjPageCollection(out BusObjPageCollection BusObjColl)
		{
			BusObjColl = new BusObjPageCollection();
			string root = ResultGrid().Columns[0].Bind.Split('.')[0];
			foreach (Type type in GetType().Assembly.GetTypes())
			{
				if (type.Name == root && typeof(IComponent).IsAssignableFrom(type))
					BusObjColl.Add(new BusObjPageItem(View, type.FullName, root));
			}
			return Result.Success;
		}

		public virtual Result SelectRule()
		{
			return CloseModalView(true, ResultGrid());
		}

		public Result CancelRule()
		{
			return CloseModalView();
		}
	}

	/// <summary>
	/// Picks one address in the address search of the site's culture and closes with its
	/// AddressKey.
	/// </summary>
	public class AddressPopupApplet : AddressCustomPopup
	{
		protected override string PagePath
		{
			get { return "/Property/AddressApplet"; }
		}

		public Result InitView(string s)
		{
			return InitView(true, true, PagePath + "/Addr" + ServerApplication.SysConfig.Culture.Name.Substring(3) + "PopupOnly.ascx");
		}

		public override Result SelectRule()
		{
			return CloseModalView(true, ResultGrid().SelectedKey);
		}
	}
}
