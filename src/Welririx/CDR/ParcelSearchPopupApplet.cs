using Welririx.Core;
using Welririx.Core.Data.Paging;
using Welririx.Property;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR
{
	/// <summary>
	/// A parcel picker: the parcel browser's search criteria (its panel, loaded into uccCriteria),
	/// a result grid keyed by ParcelKey, and Select, which closes it with the grid's state.
	/// </summary>
	public class ParcelSearchPopupApplet : ParcelBrowserSearchApplet
	{
		public override Result InitView()
		{
			return OpenModalWindow(PagePath + "/ParcelSearchPopup.ascx", 790, 586, "Select Parcel");
		}

		/// <summary>
		/// Takes the callers' arguments (both flags, the moniker and the bind path of the parcels
		/// looked for); the picker needs none of them.
		/// </summary>
		public Result InitView(bool b1, bool b2, string moniker, string bind)
		{
			return InitView();
		}

		protected override Result InitialLoad()
		{
			return SwapView("uccCriteria", PageUrl);
		}

		public Result Search()
		{
			DataSetPager pager;
			Result result = DoSearch(out pager);
			((GridState)GetControlValContaining("gridParcels")).Fill(pager);
			return result;
		}

		public Result Select()
		{
			return CloseModalView(true, GetControlValContaining("gridParcels"));
		}
	}
}
