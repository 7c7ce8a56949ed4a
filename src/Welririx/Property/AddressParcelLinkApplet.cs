using System;
using Welririx.Common;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
	/// <summary>
	/// Links addresses (left, added through the address popup) to parcels (right, the parcels
	/// selected in the lookup or added through the parcel popup) with AddressParcelLink.
	/// </summary>
	public class AddressParcelLinkApplet : LinkApplet
	{
		#region Protected Properties
		protected override string ViewPage
		{
			get { return PagePath + "/AddressParcelLink.aspx"; }
		}

		protected override int AddLinkAccess
		{
			get { return 0; }
		}

		protected override int DeleteLinkAccess
		{
			get { return 0; }
		}

		protected override string HeaderTitle
		{
			get { return string.Empty; }
		}

		protected override LinkInfo LeftSide
		{
			get { return new LinkInfo { GridTextBind = "StringRepresentation", LinkBind = "Address", PopupAppletMoniker = "Welririx.Property.AddressPopupApplet", PopupArguments = new object[] { "" }, Title = LoadLocalString("LeftGrid") }; }
		}

		protected override Type LinkComponentTypeCollection
		{
			get { return typeof(IAddressParcelLinkCollection); }
		}

		protected override string ResultTitle
		{
			get { return string.Empty; }
		}

		protected override LinkInfo RightSide
		{
			get { return new LinkInfo { GridTextBind = "ParcelID", LinkBind = "Parcel", PopupAppletMoniker = "Welririx.CDR.ParcelSearchPopupApplet", PopupArguments = new object[0], Title = LoadLocalString("RightGrid") }; }
		}

		protected override string Title
		{
			get { return LoadLocalString("Title"); }
		}
		#endregion

		/// <summary>
		/// The key of the parcel picked in the parcel popup: the selected key of the grid state
		/// it closes with.
		/// </summary>
		protected override object GetRightSidePrimaryKey(params object[] target)
		{
			return ((GridState)target[0]).SelectedKey;
		}
	}
}
