/*
 * Runs a modal web applet that creates a parcel and edits its address, contact and lien links in
 * memory before saving. SetDefaultValues places a new parcel and new link collections in the
 * component list under fixed ids. The InitView overloads open the window as is, load an existing
 * parcel by key first, or store an action and parent key in applet state. Grid rules remember the
 * calling grid in state, open a popup or child applet, and on close add links to the bound parcel
 * and refresh that grid. SaveParcelRule either adds the parcel or clones a loaded one with its
 * child collections, then shows a confirmation page whose label FixLabelOnConfirmPage fills.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Property;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

#endregion

namespace Welririx.Property
{
    public partial class ParcelCreateInfoApplet : VisualApplet
    {
        /// <summary>
        /// Codes carried by the error Results built when the address or contact popup picks a link
        /// the parcel already has.
        /// </summary>
        public struct AppletErrorCodes
        {
            public const long AddressAlreadyAssociated = 1;
            public const long ParcelIDAlreadyUsed = 2;
            public const long ContactAlreadyAssociated = 3;
        }

        /// <summary>
        /// Shared by every instance and filled once by the static constructor; GetPageUrl only
        /// reads it, so a new tab or page must be added here under the key its caller passes.
        /// </summary>
        private static Hashtable m_htPages;
        /// <summary>
        /// Supplies the component id the parcel is bound under, its moniker and the create rule
        /// name; each instance holds its own.
        /// </summary>
        private ParcelAppletInfo Info = new ParcelAppletInfo();

        /// <summary>
        /// Keys are logical names: "Default" for the modal page, tab page ids for the controls
        /// SwapTabPaneRule loads into a tab, and "Contact Popup" for the contact search window.
        /// </summary>
        static ParcelCreateInfoApplet()
        {
            m_htPages = new Hashtable();
            m_htPages.Add("Default", "ParcelCreateInfo.aspx");
            m_htPages.Add("tpgParcelCreateInfo", "ParcelCreateInfo.ascx");
            m_htPages.Add("tpgParcelLegal", "ParcelCreateLegalInfo.ascx");
            m_htPages.Add("tpgParcelLien", "ParcelViewerTabLiens.ascx");
            m_htPages.Add("tpgAddress", "ParcelAddressLinks.ascx");
            m_htPages.Add("tpgParcelAttachments", "ParcelAttachments.ascx");
            m_htPages.Add("tpgContacts", "ParcelContactLinks.ascx");
            m_htPages.Add("tpgParcelDistricts", "ParcelDistricts.ascx");
            m_htPages.Add("tpgParcelEasements", "ParcelEasements.ascx");
            m_htPages.Add("tpgHierarchy", "ParcelHierarchy.ascx");
            m_htPages.Add("tpgParcelLandUses", "ParcelLandUse.ascx");
            m_htPages.Add("tpgParcelLog", "ParcelLog.ascx");
            m_htPages.Add("tpgParcelNotices", "ParcelNotices.ascx");
            m_htPages.Add("tpgParcelZoning", "ParcelZones.ascx");
            m_htPages.Add("Contact Popup", "ParcelContactPopup.ascx");
            m_htPages.Add("tpgImperviousArea", "CreateParcelImperviousArea.ascx");
        }

        #region StateProperties

        protected override string PageUrl
        {
            get { return GetPageUrl("Default"); }
        }
        /// <summary>
        /// Kept in applet state so it survives between requests; InitView(action, key) sets it and
        /// SaveParcelRule reads it, and it is null until set.
        /// </summary>
        protected string CurrentAction
        {
            get { return (string)GetStateValue("CurrentAction"); }
            set { SaveStateValue("CurrentAction", value); }
        }
        protected string ParentKey
        {
            get { return (string)GetStateValue("ParentKey"); }
            set { SaveStateValue("ParentKey", value); }
        }
        /// <summary>
        /// The component-list id of the parcel that every rule here reads and changes.
        /// </summary>
        protected string BindId
        {
            get { return Info.Bind_Parcel; }
        }
        /// <summary>
        /// Id of the grid that launched the latest popup, so the close handler can refresh it on a
        /// later request; reads as an empty string rather than null when unset.
        /// </summary>
        protected string CurrentGrid
        {
            get
            {
                string strValue = (string)this.GetStateValue("CurrentGrid");
                if (strValue != null)
                    return strValue;
                return ("");
            }
            set { SaveStateValue("CurrentGrid", value); }
        }

        #endregion

        /// <summary>
        /// Rebuilds the working components: any earlier parcel or link collection under the same id
        /// is removed before a new one is added, so edits from a previous run are not kept. Every
        /// key here is set to 1; AddWithAReusedParcel adds a parcel that still holds key 1 as a new
        /// record. Nothing is replaced if the base call fails.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result res = base.SetDefaultValues();
            if (res.IsSuccess)
            {
                IParcel parcel = (IParcel)CompList.GetByID(Info.Bind_Parcel);
                if (parcel != null)
                {
                    CompList.Remove(parcel, Info.Bind_Parcel);
                }
                parcel = (IParcel)NewComponent(Info.Moniker_Parcel);
                parcel.ParcelKey = 1;
                parcel.ProcessCollectionsRecursively = true;
                parcel.CollectionAutoPage = false;
                CompList.Add(parcel, Info.Bind_Parcel);

                IAddressParcelLinkCollection links = (IAddressParcelLinkCollection)CompList.GetByID("AddressParcelLinks");
                if (links != null)
                {
                    CompList.Remove(links, "AddressParcelLinks");
                }
                links = (IAddressParcelLinkCollection)NewComponent("Welririx.Property.AddressParcelLinkCollection");
                links.Address = 1;
                links.Parcel = 1;
                CompList.Add(links, "AddressParcelLinks");

                IParcelContactLinkCollection contacts = (IParcelContactLinkCollection)CompList.GetByID("ParcelContactLinks");
				if (contacts != null)
				{
					CompList.Remove(contacts, "ParcelContactLinks");
				}
				contacts = (IParcelContactLinkCollection)NewComponent("Welririx.Property.ParcelContactLinkCollection");
				contacts.ContactKey = 1;
				contacts.ParcelKey = 1;
				CompList.Add(contacts, "ParcelContactLinks");
            }
            return res;
        }

        /// <summary>
        /// Every tab page of tpnParcelInfo gets this applet's instance id, and when ID is null the
        /// pane's reference value is set to null. FixLabelOnConfirmPage then runs on every load and
        /// changes nothing on pages without the success label.
        /// </summary>
        protected override Result InitialLoad(string ID)
        {
            Result result = Result.Success;
            TabPane tabPane = (TabPane)FindControl("tpnParcelInfo");
            if (tabPane != null)
            {
                foreach (TabPage tabPage in tabPane.Pages)
                {
                    tabPage.AppletId = Context.InstanceId;
                }
                if (ID == null)
                {
                    tabPane.ReferenceValue = ID;
                }
            }

            FixLabelOnConfirmPage();

            return result;
        }
        public override Result InitView()
        {
            Result result = Result.Success;
            result = OpenModalWindow(GetPageUrl("Default"), 790, 550, "Select Address");
            return result;
        }
        /// <summary>
        /// Loads the parcel by key into the already-bound component before opening; the window
        /// opens only when the load succeeds and finds a row, otherwise that Result is returned and
        /// nothing is shown. Unless the key is 1, a later save then clones this parcel.
        /// </summary>
        public Result InitView(object key)
        {
            IParcel parcel = (IParcel)CompList.GetByID(Info.Bind_Parcel);
            parcel.ParcelKey = ParcelApplet_Util.ParseKey(key);
            Result result = parcel.LoadByKey();
            if (result.IsSuccess && !result.IsNoDataFound)
            {
                result = OpenModalWindow(GetPageUrl("Default"), 790, 550, "Select Address");
            }
            return result;
        }
        /// <summary>
        /// Stores action and key in state first so SaveParcelRule can check the action on a later
        /// request. Only the create rule name and "CreateParcelsFromExisting" open a window; any
        /// other action returns Success with nothing opened. key is cast to string, so it must be a
        /// string or null.
        /// </summary>
        public Result InitView(string action, object key)
        {
            Result result = Result.Success;
            CurrentAction = action;
            ParentKey = (string)key;
            if (action.Equals(Info.CreateParcelRuleName))
            {
                result = OpenModalWindow(GetPageUrl("Default"), 730, 600, LoadLocalString("CreateParcel"));
            }
            else if (action.Equals("CreateParcelsFromExisting"))
            {
                // Here the action string itself is used as the page-table key.
                result = OpenModalWindow(GetPageUrl(action), 730, 600, LoadLocalString("CreateParcel"));
            }

            return result;
        }
        /// <summary>
        /// Base clean-up runs first, then the state values this class owns are cleared, plus
        /// "CurrentPage".
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue("CurrentPage");
            ClearStateValue("CurrentAction");
            ClearStateValue("ParentKey");
            ClearStateValue("CurrentGrid");
			
        }

        public Result EmployeePopupSearch()
        {
            return CallChildApplet("Welririx.Resources.SupervisorPopupApplet", new EventDelegate(SystemPopupClosed));
        }

        /// <summary>
        /// Saves only when page validation passes and the stored action is the create rule; other
        /// cases return Success with nothing saved. On success the view moves to the confirmation
        /// page; a duplicate-key failure is turned into a validation message on the ParcelID box,
        /// and any other failure is returned unchanged.
        /// </summary>
        public Result SaveParcelRule()
        {
            Result result = Result.Success;

            if (ValidatePageControls())
            {
                // CurrentAction comes from state set by InitView(action, key); if it was never
                // set, nothing is saved, as for any other action.
                if (Info.CreateParcelRuleName.Equals(CurrentAction))
                {
                    IParcel parcel = (IParcel)CompList.GetByID(Info.Bind_Parcel);
                    if (parcel != null)
                    {
                        result = AddWithAReusedParcel(parcel);
                        if (result.IsSuccess)
                        {
                            SetViewPage(PagePath + "/ParcelConfirmAndAddAnother.aspx", true);
                        }
                        else
                        {
                            if (result.Code.Equals(DataProvider.m_DUPLICATE))
                            {
                                string strErrorMessage = LoadLocalString("IDAlreadyTaken", parcel.ParcelID);
                                // The duplicate error is replaced by the result of adding the
                                // message command, so the caller gets that result instead of the
                                // database failure.
                                result = Page.AddCommand(new CmdSetValidationMsg("ebParcelID", strErrorMessage));
                            }
                        }
                    }
                }
            }

            return result;
        }
        /// <summary>
        /// A parcel holding key 1, as SetDefaultValues leaves it, is inserted with Add after its
        /// Version is raised from 0 to 1. Any other key means a parcel was loaded, so it is copied
        /// through the cloning rule below rather than updated.
        /// </summary>
        protected Result AddWithAReusedParcel(IParcel parcel)
        {
            Result result = Result.Success;

            if (parcel.ParcelKey != 1)
            {
                // The root rule names the parcel's runtime type and each child rule names a
                // collection copied with it; the hierarchy collections ParcelChildren and
                // ParcelParents get per-record handlers and their own lists instead of plain
                // rules.
                CloningRule cRule = new CloningRule(parcel.GetType().FullName);

                cRule.AddChildCloningRule(new CloningRule("AddressParcelLinks"));
                cRule.AddChildCloningRule(new CloningRule("ParcelAttachments"));
                cRule.AddChildCloningRule(new CloningRule("ParcelContactLinks"));
                cRule.AddChildCloningRule(new CloningRule("ParcelDeeds"));
                cRule.AddChildCloningRule(new CloningRule("ParcelDistricts"));
                cRule.AddChildCloningRule(new CloningRule("ParcelEasements"));
                cRule.AddChildCloningRule(new CloningRule("ParcelImperviousAreas"));
                cRule.AddChildCloningRule(new CloningRule("ParcelLandUses"));
                cRule.AddChildCloningRule(new CloningRule("ParcelLiens"));
                cRule.AddChildCloningRule(new CloningRule("ParcelLogs"));
                cRule.AddChildCloningRule(new CloningRule("ParcelNotices"));
                cRule.AddChildCloningRule(new CloningRule("ParcelZones"));
                cRule.AddChildCloningRule(new CloningRule("Property_Parcels"));

                CloneEventHandler li_Parcels_handler = new CloneEventHandler(Parcels_RecordCloneHandler);
                CloneEventHandler fa_Parcels_handler = new CloneEventHandler(FacilityParcels_RecordCloneHandler);
                CloningRule tmp;
                tmp = new CloningRule("ParcelChildren", li_Parcels_handler, new ArrayList());
                cRule.AddChildCloningRule(tmp);
                tmp = new CloningRule("ParcelParents", fa_Parcels_handler, new ArrayList());
                cRule.AddChildCloningRule(tmp);

                IComponent cloneParcel;
                result = parcel.Clone(cRule, out cloneParcel);
            }
            else
            {
                if (parcel.Version == 0)
                {
                    parcel.Version = 1;
                }
                result = parcel.Add();
            }

            return result;
        }
        public Result Rule_AddSimilar()
        {
            Result result = Result.Success;
            SetViewPage(GetPageUrl("Default"));
            return result;
        }
        public Result CloseRule()
        {
            return CloseModalView();
        }
        /// <summary>
        /// keys[0] must be a string tab page id; it names both the tab to fill and the page-table
        /// entry, so "tpgAddress" loads PagePath + "/ParcelAddressLinks.ascx" into that tab.
        /// </summary>
        public Result SwapTabPaneRule(params object[] keys)
        {
            return FillTab(VContext.SourceID, (string)keys[0], GetPageUrl((string)keys[0]));
        }
        public Result FromGridRule()
        {
            return ParcelApplet_Util.FromGrid(CompList.GetByID(Info.Bind_Parcel), ParcelApplet_Util.GridState(GetControlValue(VContext.SourceID)), false);
        }
        /// <summary>
        /// Stores the calling grid in CurrentGrid because OnAddrPopupClose runs on a later request
        /// and refreshes whichever grid is stored there.
        /// </summary>
        public Result AddressPopupRule()
        {
            Result result = Result.Success;
            CurrentGrid = VContext.SourceID;
            result = CallChildApplet("Welririx.Property.AddressPopupApplet", new EventDelegate(OnAddrPopupClose), new object[1] { "" });
            return result;
        }
        /// <summary>
        /// keys[0] must be an int address key, since the cast throws otherwise, and keys of 1 or
        /// less are ignored. Each existing link to the same address sets an
        /// AddressAlreadyAssociated error; only when none matches is a new link added and the grid
        /// refreshed. Picking address 42 when the parcel already links 42 returns the error and
        /// adds nothing.
        /// </summary>
        public Result OnAddrPopupClose(params object[] keys)
        {
            Result result = Result.Success;
            if (keys != null && keys.Length > 0)
            {
                int intAddressKey = (int)keys[0];
                if (intAddressKey > 1)
                {
                    IParcel parcel = (IParcel)CompList.GetByID(Info.Bind_Parcel);
                    if (parcel != null)
                    {
                        foreach (IAddressParcelLink link in parcel.AddressParcelLinks)
                        {
                            if (link.Address.AddressKey == intAddressKey)
                            {
                                string errorMessageID = LoadLocalString("DuplicateAssociatedAddress");
                                result = new Result(AppletErrorCodes.AddressAlreadyAssociated, ResultSeverity.Error, errorMessageID);
                            }
                        }
                    }
                    if (result.IsSuccess && parcel != null)
                    {
                        IAddressParcelLink link = (IAddressParcelLink)NewComponent("Welririx.Property.AddressParcelLink");
                        link.Address.AddressKey = intAddressKey;
                        result += parcel.AddressParcelLinks.Add(link);
                        RefreshCurrentGrid();
                    }
                }
            }
            return result;
        }
        public Result DeleteAddressLinkRule()
        {
            // In create add address the AddressParcelLink collection should never have none loaded objects - DeleteLogicaly = true
            return ParcelApplet_Util.DeleteAddressParcelLink((IParcel)CompList.GetByID(Info.Bind_Parcel), ParcelApplet_Util.GridState(GetControlValue(VContext.SourceID)), true);
        }
        /// <summary>
        /// Copies an edited lien row onto the lien it shows, in memory until the parcel is saved.
        /// </summary>
        public Result ParcelLienEditRule()
        {
            Result result = Result.Success;
            GridState gs = ParcelApplet_Util.GridState(GetControlValue(VContext.SourceID));
            // The liens are reached through the bound parcel's ParcelLiens property, so the rows
            // are written into the same object that a later save uses.
            IComponentCollection liens = (IComponentCollection)CompList.GetByID(Info.Bind_Parcel).GetProperty("ParcelLiens");
            foreach (GridState.GridRow row in gs.UpdatedRows)
            {
                IComponent lien;
                // Lookup results are combined with +=, so one failed FindByKey shows in the
                // returned Result while the other rows are still bound.
                result += liens.FindByKey(row.Key, out lien);
                if (lien != null)
                {
                    ParcelApplet_Util.BindGridRowToLien((IParcelLien)lien, row);
                }
            }
            gs.Refresh(true);
            return result;
        }
        public Result DeleteParcelLienRule()
        {
            // As on the other grids, the lien is only taken out of the parcel in memory.
            return FromGridRule();
        }

        /// <summary>
        /// Uses the grid id stored by the popup rules. When the full id gives no grid state and
        /// holds a "!" after its first character, the part before the first "!" is tried, so
        /// "gAddresses!tpgAddress" becomes "gAddresses". If neither lookup yields a GridState,
        /// nothing is refreshed and Success is still returned.
        /// </summary>
        public Result RefreshCurrentGrid()
        {
            Result result = Result.Success;

            string gridName = CurrentGrid;
            object oGrid = GetControlValue(gridName);
            if (!(oGrid is GridState) && gridName.IndexOf("!") > 0) // A tabbed grid
            {
                gridName = gridName.Substring(0, gridName.IndexOf("!"));
                oGrid = GetControlValue(gridName);
            }

            if (oGrid is GridState)
            {
                ((GridState)oGrid).Refresh(true);
            }

            return result;
        }
        public Result AddParcelContactRule()
        {
            Result result = Result.Success;
            CurrentGrid = VContext.SourceID;
            result = CallChildApplet("Welririx.Property.ParcelContactLinkApplet", new EventDelegate(AddParcelContactDelegate));
            return result;
        }
        /// <summary>
        /// objects[0] is the link built in the child applet; it is bound to this parcel before the
        /// check, so the parcel keys always compare equal. A link is a duplicate only when contact
        /// and OwnFromDate also match, so the same contact can be added again with another start
        /// date. The first match stops the search and nothing is added.
        /// </summary>
        public Result AddParcelContactDelegate(params object[] objects)
        {
            Result result = Result.Success;

            if (objects != null && objects.Length > 0)
            {
                IParcelContactLink contactLink = (IParcelContactLink)objects[0];
                IParcel parcel = (IParcel)CompList.GetByID(Info.Bind_Parcel);
                if (parcel != null)
                {
                    contactLink.ParcelKey = parcel;
                    foreach (IParcelContactLink link in parcel.ParcelContactLinks)
                    {
                        if (link.ParcelKey.ParcelKey == contactLink.ParcelKey.ParcelKey &&
                            link.ContactKey.ContactKey == contactLink.ContactKey.ContactKey &&
                            link.OwnFromDate == contactLink.OwnFromDate)
                        {
                            string errorMessageID = LoadLocalString("DuplicateAssociatedContact");
                            result = new Result(AppletErrorCodes.ContactAlreadyAssociated, ResultSeverity.Error, errorMessageID);
                            break;
                        }
                    }

                    if (result.IsSuccess)
                    {
                        result += parcel.ParcelContactLinks.Add(contactLink);
                        RefreshCurrentGrid();
                    }
                }
            }

            return result;
        }		
        public Result ContactPopupRule()
        {
            Result result = Result.Success;
            CurrentGrid = VContext.SourceID;
            result = OpenCustomSearchWindow(new EventDelegate(OnContactPopupClose), true, false, GetPageUrl("Contact Popup"));
            return result;
        }
        /// <summary>
        /// Expects the search grid's state with a string selected key; the key is parsed and values
        /// of 1 or less are ignored. The new link is given only the contact key before it is added
        /// to the parcel and the stored grid is refreshed.
        /// </summary>
        public Result OnContactPopupClose(params object[] objects)
        {
            Result result = Result.Success;
            if (objects != null && objects.Length > 0 && objects[0] is GridState)
            {
                GridState gridSt = (GridState)objects[0];
                string key = (string)gridSt.SelectedKey;
                if (key != null && key.Length > 0)
                {
                    int intContactKey = ParcelApplet_Util.ParseKey(key);
                    if (intContactKey > 1)
                    {
                        IParcel parcel = (IParcel)CompList.GetByID(Info.Bind_Parcel);
                        if (parcel != null)
                        {
                            IParcelContactLink link = (IParcelContactLink)NewComponent("Welririx.Property.ParcelContactLink");
                            link.ContactKey.ContactKey = intContactKey;
                            result += parcel.ParcelContactLinks.Add(link);
                            RefreshCurrentGrid();
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Matches each updated row to a contact link by comparing its gLinkKey cell with the
        /// link's CompositeKey, then copies owner flag, dates, percent and capacity from the row.
        /// Cells are cast directly, so a null date or percent cell throws on the cast.
        /// </summary>
        public Result UpdateParcelContactRule()
        {
            Result result = Result.Success;
            object gridSt = GetControlValue(VContext.SourceID);
            if (gridSt is GridState)
            {
                GridState.GridRowCollection rows = ((GridState)gridSt).UpdatedRows;
                IParcel parcel = (IParcel)CompList.GetByID(Info.Bind_Parcel);
                foreach (GridState.GridRow row in rows)
                {
                    foreach (IParcelContactLink link in parcel.ParcelContactLinks)
                    {
                        string sLinkKEy = (string)row.Cells["gLinkKey"].Value;
                        if (sLinkKEy == link.CompositeKey)
                        {
                            link.IsPrimaryOwner = Converter.StringToBoolean(row.Cells["gc_b_IsPrimaryOwner"].Value.ToString());
                            link.OwnFromDate = (DateTime)row.Cells["gc_b_FromDate"].Value;
                            link.OwnToDate = (DateTime)row.Cells["gc_b_ToDate"].Value;
                            link.OwnPercent = (double)row.Cells["gc_b_OwnPercent"].Value;

                            // The capacity becomes a new component holding only the code from the
                            // row, replacing the link's previous capacity object.
                            IContactCapacityCode contCapacity = (IContactCapacityCode)NewComponent("Welririx.Property.ContactCapacityCode");
                            contCapacity.Code = row.Cells["gContactCapacity"].Value.ToString();
                            link.ContactCapacity = contCapacity;
                            break;
                        }
                    }
                }
            }
            RefreshCurrentGrid();
            return result;
        }
		/// <summary>
		/// Changes something only on a page that has the decorated LabelSuccessMessage control; it
		/// writes the ParcelCreated text formatted with the ID of the component registered as
		/// "Parcel".
		/// </summary>
		protected void FixLabelOnConfirmPage()
		{
			string strLabelID = GetDecoratedName("LabelSuccessMessage");
			if (strLabelID != null && strLabelID.Length > 0)
			{
				Label label = (Label)FindControl(strLabelID);
				if (label != null)
				{
					IParcel parcel = (IParcel)CompList.GetByID("Parcel");
					string strMsg = LoadLocalString("ParcelCreated");
					label.Text = string.Format(strMsg, parcel.ParcelID);
				}
			}
		}
        private string GetPageUrl(string sPageName)
        {
            return GetPageUrl(sPageName, true);
        }
        /// <summary>
        /// A key missing from the table yields null, which string.Format writes as empty, so the
        /// URL ends in "/". With bPagePath false the result starts with "/" and carries no page
        /// path.
        /// </summary>
        private string GetPageUrl(string sPageName, bool bPagePath)
        {
            return string.Format("{0}/{1}", bPagePath ? PagePath : "", m_htPages[sPageName]);
        }

        /// <summary>
        /// Check is a Parcel ID is actually in the database.
        /// </summary>
        /// <param name="id">The ID to test.</param>
        /// <returns>The result of the test.</returns>
        protected Result CheckInDatabaseParcelID(string id)
        {
            // Starts as NoDataFound but is overwritten by the search result.
            Result result = Result.NoDataFound;
            DataSetPager pager = null;
            DBOperativeCollection dbo = new DBOperativeCollection();
            DBOperativeCollection dbc = new DBOperativeCollection();

            // Returns the pager with the matches.
            dbo.Add(new IDOperativeByCommonID("Property", "Parcel.ParcelKey"));
            // Only a parcel with exactly this ID counts, so NoDataFound is returned when no
            // parcel has it.
            dbc.Add(new IDOperativeByCommonID("Property", "Parcel.ParcelID", ComparisonOperator.Equal, id));
            result = GetSearchResults(out pager, dbo, dbc);

            // A successful search with no rows in its first table becomes NoDataFound; a found row
            // leaves the success result, so success means the ID is already in the database.
            if (result.IsSuccess && pager.Tables[0].Rows.Count == 0)
            {
                result = Result.NoDataFound;
            }
            return result;
        }
    }
}
