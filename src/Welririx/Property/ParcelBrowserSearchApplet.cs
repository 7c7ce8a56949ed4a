/*
 * Drives the parcel browser's search: it registers a parcel and an address business object, then
 * GetSearchParams turns their field values, plus a few values read straight from controls, into
 * Like conditions in the where collection and adds key and status columns to the select
 * collection. DoSearch runs that and passes both collections to GetSearchResults. Before use,
 * every text criterion has each '?' replaced by '_', the single-character wildcard of SQL LIKE,
 * and for parcel fields the replaced value is written back onto the parcel object.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
	/// <summary>
	/// Summary description for ParcelBrowserSearchApplet.
	/// </summary>
	public class ParcelBrowserSearchApplet : Welririx.UI.Web.BrowserSearchApplet
	{
		private ParcelAppletInfo Info = new ParcelAppletInfo();
		private const string m_csDefaultPage = "/ParcelBrowserSearchPanel.ascx";

		/// The path and name of the UI page for the search panel of the browser
		protected override string PageUrl
		{
			get 
			{
                // The culture name is lower-cased before comparing, so 'en-US' selects the US
                // panel; every other culture gets the default panel.
                if (ServerApplication.SysConfig.Culture.Name.ToLower() == "en-us")
                    return PagePath + "/ParcelBrowserSearchPanelUS.ascx";

				return PagePath + m_csDefaultPage;
			}
		}

		/// <summary>
		/// Bind names for CompList lookups; SetDefaultValues registers the parcel under BO_Parcel
		/// and the address under the literal "Address", which must stay equal to BO_Address.
		/// </summary>
		private const string BO_Parcel = "Parcel1";
		private const string BO_Address = "Address";


		/// <summary>
		/// Called when the component is being initialized, regardless of "Mode"
		/// </summary>
		protected override Result SetDefaultValues()
		{
			// Components are registered only when base set-up succeeds; GetSearchParams later
			// fetches them by name and casts them.
			Result res = base.SetDefaultValues ();
			// set up an array of actual components dereferenced "by name"
			// make them accessible through CompList[<name>] e.g.
			if (res.IsSuccess)
				CompList.Add(Info.Moniker_Parcel, BO_Parcel);
			if (res.IsSuccess)
				CompList.Add("Welririx.Property.Address", "Address");

			return res;
		}

		/// <summary>
		/// Fill the component from the page
		/// </summary>
		protected override Result RetrieveStateSettings()
		{	
			Result res = base.RetrieveStateSettings();
			return res;
		}

		/// <summary>
		/// Save the component to the page
		/// </summary>
		/// <remarks>
		/// Called whenever the applet needs to display its state. The 'final' flag
		/// is set in the situation where the state is not inconsistent with the server
		/// (as in a postback)
		/// </remarks>
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings (final);
		}
		
		/// <summary>
		/// Calls GetSearchParams with no order-by and bKeysOnly false, so the select holds
		/// IsCurrent and Version but not ParcelKey.
		/// </summary>
		public override Result DoSearch(out	DataSetPager data)
		{
			Result							res = Result.Success;
			DBOperativeCollection			oSelect = new DBOperativeCollection();
			DBOperativeCollection			oWhere = new DBOperativeCollection();
			
			//Get the basic data
			GetSearchParams(oSelect, oWhere, null, false);
			
			//Do the search.
			GetSearchResults(out data, oSelect, oWhere);
			
			return res;
		}
		
		public override Result GetSearchParams (DBOperativeCollection oSelect,
			DBOperativeCollection oWhere, DBOperativeCollection orderBy, bool bKeysOnly)
		{
			// Property criteria come from controls rather than the parcel object and are matched
			// through the parcel's links to property records.
			AddLinkedPropertyWhere(oWhere, "ebPropertyID", "PropertyID");
			AddLinkedPropertyWhere(oWhere, "ebPropertyName", "PropertyName");
			AddLinkedPropertyWhere(oWhere, "ebPropertyType", "PropertyType.Code");

			//this has to build its own nested collections and addd a nested collection to it.
			IAddress oAddress = (IAddress)CompList.GetByID(BO_Address);
			// The address object appends its own criteria to oWhere, reached from the parcel
			// through the Parcel.AddressParcelLinks.Address path.
			oAddress.GetSearchParams("Property", "Parcel.AddressParcelLinks.Address", null,
				oWhere, null, true, false);


			Result						res = Result.Success;
			IParcel oParcel = (IParcel)CompList.GetByID(BO_Parcel);

			// Example: a ParcelID of "12?4" becomes "12_4", is stored back on the parcel, and is
			// matched with Like on Parcel.ParcelID.
			if(oParcel.ParcelID!=null && oParcel.ParcelID.Length >0)
			{
				oParcel.ParcelID=oParcel.ParcelID.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.ParcelID", ComparisonOperator.Like, oParcel.ParcelID));
			}
			if(oParcel.ParcelName!=null && oParcel.ParcelName.Length>0)
			{
				oParcel.ParcelName=oParcel.ParcelName.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.ParcelName", ComparisonOperator.Like, oParcel.ParcelName));
			}
			// Type and status are coded objects: a condition is added only when the object exists
			// and its code is non-empty.
			if(oParcel.ParcelType != null && oParcel.ParcelType.Code.Length > 0)
			{
				oParcel.ParcelType.Code = oParcel.ParcelType.Code.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.ParcelType.Code", ComparisonOperator.Like, oParcel.ParcelType.Code));
			}
			if(oParcel.ParcelStatus != null && oParcel.ParcelStatus.Code.Length >0)
			{
				oParcel.ParcelStatus.Code = oParcel.ParcelStatus.Code.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.ParcelStatus.Code", ComparisonOperator.Like, oParcel.ParcelStatus.Code));
			}
			if(oParcel.Area.Code!=null && oParcel.Area.Code.Length>0)
			{
				oParcel.Area.Code=oParcel.Area.Code.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.Area.Code", ComparisonOperator.Like, oParcel.Area.Code));
			}
			if(oParcel.County.Code!=null && oParcel.County.Code.Length>0)
			{
				oParcel.County.Code=oParcel.County.Code.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.County.Code", ComparisonOperator.Like, oParcel.County.Code));
			}
			// District has no field on the parcel object, so its value is read from the ebDistrict
			// control and matched through the parcel's district links.
			string sDistrict = GetControlValueContaining("ebDistrict") as string; 
			if (sDistrict.Length > 0)
			{
				sDistrict=sDistrict.Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.ParcelDistricts.District.Code", ComparisonOperator.Like, sDistrict));
			}
			if(oParcel.SubDivisionCode.Code!=null && oParcel.SubDivisionCode.Code.Length>0)
			{
				oParcel.SubDivisionCode.Code=oParcel.SubDivisionCode.Code.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.SubDivisionCode.Code", ComparisonOperator.Like, oParcel.SubDivisionCode.Code));
			}
			if(oParcel.Section!=null && oParcel.Section.Length>0)
			{
				oParcel.Section=oParcel.Section.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.Section", ComparisonOperator.Like, oParcel.Section));
			}
			if(oParcel.Lot!=null && oParcel.Lot.Length>0)
			{
				oParcel.Lot=oParcel.Lot.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.Lot", ComparisonOperator.Like, oParcel.Lot));
			}
			if(oParcel.Block!=null && oParcel.Block.Length>0)
			{
				oParcel.Block=oParcel.Block.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", "Parcel.Block", ComparisonOperator.Like, oParcel.Block));
			}
			// When the expired box is present and unchecked, results are limited to parcels with
			// no expiry date or one on or after today, the two tests joined by Or inside a single
			// nested collection; a checked box adds no condition.
			if(GetControlValueContaining("cbExpired") != null)
			{
				bool bExpired = (bool)GetControlValueContaining("cbExpired");
				if(!bExpired)
				{
					DBOperativeCollection oExpired = new DBOperativeCollection();
					oExpired.Add(new IDOperativeByCommonID("Property", "Parcel.ExpireDate", ComparisonOperator.IsNull, "null"));
					oExpired.Add(new IDOperativeByCommonID("Property", "Parcel.ExpireDate", ComparisonOperator.GreaterThanEquals, ServerApplication.GetDateNow()));
					oWhere.Add(new IDOpNestCollection(oExpired, Concatinator.Or, Concatinator.None));
				}
			}
			// ParcelKey is selected only for key-only searches, while IsCurrent and Version are
			// always selected.
			if(bKeysOnly)
				oSelect.Add(new IDOperativeByCommonID("Property", "Parcel.ParcelKey"));
			oSelect.Add(new IDOperativeByCommonID("Property", "Parcel.IsCurrent"));
			oSelect.Add(new IDOperativeByCommonID("Property", "Parcel.Version"));
			
			
			return res;
		}
		/// <summary>
		/// Adds a Like condition on a field of the linked property records when the control has a
		/// value; for example ebPropertyType "RES?" gives PropertyType.Code Like "RES_" under
		/// Parcel.Property_Parcels.PropertyKey.
		/// </summary>
		private void AddLinkedPropertyWhere(DBOperativeCollection oWhere, string controlID, string propertyName)
		{
			string sValue;

			sValue = (string)GetControlValueContaining(controlID);
			if (sValue != null &&  sValue != string.Empty)
			{
				sValue = sValue.ToString().Replace("?","_");
				oWhere.Add(new IDOperativeByCommonID("Property", 
					"Parcel.Property_Parcels.PropertyKey."+propertyName, ComparisonOperator.Like, sValue));
			}
		}
	}
}
