/*
 * Runs a parcel search. It chooses the lookup control page by culture, registers an Address
 * component and builds search criteria from an expire-date filter plus the address fields. Bulk
 * update, address link and consolidate actions pass the grid's selected keys to child applets, and
 * each passes RefreshResults as its callback, which reruns the search.
 */
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;

namespace Welririx.Property
{
	public class ParcelLookupApplet : Welririx.Search.SearchApplet
	{
		#region const
		private const string m_csDefaultPage = @"/ParcelLookup.ascx";
		#endregion 

		#region Visible methods

		protected override string PageUrl 
		{
			get 
			{
				string sCountryCode = Welririx.Core.ServerApplication.SysConfig.Culture.Name; 
				// The culture name is compared in lower case, so "en-US" picks ParcelLookupUS.ascx
				// and any other culture the default control.
				if(sCountryCode.ToLower() == "en-us")
					return this.PagePath + @"/ParcelLookupUS.ascx";
				else
					return this.PagePath + m_csDefaultPage;
			}
		}
		
		public override Result InitView()
		{
			return InitView(false, PageUrl);
		}

		public override bool SearchPerformFromWindow
		{
			// The getter returns true whatever is set; the setter only passes the value to the
			// base.
			get{ return true;}
			set{base.SearchPerformFromWindow = value;}
		}

		#endregion 
	
		#region Virtual Methods
		protected override Result SetDefaultValues()
		{
			Result rReturn	= base.SetDefaultValues();
			if (rReturn.IsSuccess)
			{
				if (CompList != null)
					CompList.Clear();

				// PerformSearch later casts this "Address" entry to IAddress.
				CompList.Add("Welririx.Property.Address","Address");
			}
			return rReturn;
		}
		#endregion

		#region Main BusObject 

		public override Result GetMainBusObjPageCollection(out BusObjPageCollection BusObjColl)
		{
			BusObjColl	= new BusObjPageCollection();
			// The single item always uses the default page path, even when PageUrl picked the US
			// control.
			BusObjColl.Add(new BusObjPageItem(m_csDefaultPage, this.Info.Moniker_Parcel,this.Info.Bind_Parcel));
			
			return Result.Success;
		}
		#endregion 

		#region Initial Load

		protected override Result InitialLoad()
		{
			Result rReturn=Result.Success;
			rReturn+=base.InitialLoad(); 

			// Controls found under their "SearchEdit_" IDs are renamed to the plain IDs; a rename
			// is skipped when its control is missing.
			EditBox ebStreetNumber		= (EditBox)FindControl("SearchEdit_ebStNum");
			EditBox ebStreetNumberHigh	= (EditBox)FindControl("SearchEdit_ebStNumHigh");
			if (ebStreetNumber != null)
			{
				ebStreetNumber.ID		= "ebStNum";
			}
			if (ebStreetNumberHigh != null)
			{
				ebStreetNumberHigh.ID	= "ebStNumHigh";
			}
			return rReturn;
		}
		#endregion

		#region Action Event Handlers
		public override Result PerformSearch()
		{
			DBOperativeCollection	opColl				= new DBOperativeCollection();
			DBOperativeCollection	expireDateOpColl	= new DBOperativeCollection();

			object oExpired = GetControlValContaining("cbExpired");
			// Unless "Expired" is checked, a nested group (ExpireDate is null OR ExpireDate on or
			// after now) is joined to the other criteria with And, which hides parcels that have
			// expired.
			if (oExpired == null || !((bool)oExpired))
			{
				// Include the except of the Expire Date equal to null or later than today.
				expireDateOpColl.Add(new IDOperativeByCommonID("Property", "Parcel.ExpireDate", ComparisonOperator.IsNull, "null"));
				expireDateOpColl.Add(new IDOperativeByCommonID("Property", "Parcel.ExpireDate", ComparisonOperator.GreaterThanOrEqualTo, ServerApplication.GetDateNow()));
                    
				opColl.Add(new IDOpNestCollection(expireDateOpColl, Concatinator.Or, Concatinator.And));
			}
			
            
            // Do the search
			IAddress addr = (IAddress) CompList.GetByID("Address");
			// The address component appends its own criteria to opColl along the parcel-to-address
			// link path.
			addr.GetSearchParams("Property", "Parcel.AddressParcelLinks.Address", null, opColl, null, true, false);

			if (this.Page != null)
			{
				this.Page.AddCommand(new CmdSetCurrentTab(GetDecoratedName("gridParcelTabPane"), "List"));
			}			
			// An empty collection is passed on as null.
			if (opColl.Count > 0)
				return this.PerformSearch(opColl, false);

			return this.PerformSearch(null, false);
		}

		public Result UpdateParcel()
		{
			Result rReturn = Result.Success;
			GridState objGridState;
			// If the grid state is missing, Success is returned and nothing opens.
			objGridState =(GridState)ControlValues[GetDecoratedName("gridParcel")];
			if (objGridState!=null)
			{
				ICollection idColl=objGridState.GetSelectedList().Keys;
				if (idColl!=null && idColl.Count>0)
				{
					// The selected keys go to the bulk update applet, which calls RefreshResults
					// when done.
					rReturn=base.CallChildApplet("Welririx.Property.ParcelBulkUpdateApplet", new EventDelegate(this.RefreshResults),new object[] {idColl});
				}
				else
				{
					rReturn=new Result( 0, ResultSeverity.Error, "At least one records has to be selected");
				}
			}
			return rReturn;
		}

		public Result AddressParcelLink()
		{
			return OpenLinkApplet("Welririx.Property.AddressParcelLinkApplet", false, true);
		}

		public Result ConsolidateParcels()
		{
			return OpenLinkApplet("Welririx.Property.ConsolidateParcelApplet", true, false);
		}

		private Result OpenLinkApplet(string moniker, bool left, bool right)
		{
			Result rReturn = Result.Success;
			
			GridState	objGridState	= (GridState)ControlValues[GetDecoratedName("gridParcel")];
			
			if (objGridState!=null)
			{
				ICollection idColl	= objGridState.GetSelectedList().Keys;
				// The flags choose the argument slot: the link applet gets (null, keys) and
				// consolidate gets (keys, null); unlike UpdateParcel, an empty selection still
				// opens the child.
				rReturn = CallChildApplet(moniker, new EventDelegate(this.RefreshResults),new object[] {left ? idColl : null, right ? idColl : null});
			}
			return rReturn;
		}

		/// <summary>
		/// The callback's arguments are ignored; it always reruns the full search.
		/// </summary>
		public Result RefreshResults(params object[] target)
		{
			return PerformSearch();
		}

		#endregion
		private ParcelAppletInfo Info = new ParcelAppletInfo();

	}


}
