/*
 * Runs a parcel viewer window: it registers the parcel and a lien component in CompList, loads the
 * parcel by key, opens the default page and answers the rule callbacks raised by that page and its
 * tabs. Most rules read a GridState from the view context and turn edited rows into components
 * (impervious areas, liens, contact links, address links). They save those components, then reload
 * the parcel's collections and refresh the grids. Many flows take two calls: a rule opens a
 * message box, popup or child applet with an EventDelegate, and that delegate finishes the work.
 * CurrentGrid, saved in applet state before such a call, tells the delegate which grid to refresh
 * or fill.
 */
using System;
using System.Collections;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using CmdShowMessageBox=Welririx.UI.Web.Controls.CmdShowMessageBox;
using Welririx.Billing;

namespace Welririx.Property
{
	/// <summary>
	/// 	Parcel Applet
	/// </summary>
	public class ParcelViewerApplet:InfoViewerApplet
	{
		/// <summary>
		/// Supplies the monikers and bind ids (Moniker_Parcel, Bind_Parcel,
		/// Moniker_AddressParcelLink) used to create components and to find the parcel in CompList.
		/// </summary>
		private ParcelAppletInfo	Info = new ParcelAppletInfo();
		/// <summary>
		/// Matched with GetControlValueContaining, so the decorated control id only has to contain
		/// this text.
		/// </summary>
		private const string		m_PARCELIMPERVIOUSAREAGrid			= "gdParcelImperviousArea";
		private const string		m_PARCELIMPERVIOUSAREAMoniker			= "Welririx.Property.ParcelImperviousArea";
		/// <summary>
		/// Used as a cell key and as the column half of the "grid!column" validation target, so it
		/// has to match the page's column id character for character.
		/// </summary>
		private const string		m_EFEECTIVEDATEGridColumn			= "gcEfeectiveDate";
		/// <summary>
		/// Cell key for the impervious area value, converted with Converter.CastToInt when read.
		/// </summary>
		private const string		m_IMPERVIOUSAREAVALUEGridColumn			= "gcValue";
		/// <summary>
		/// Cell key holding the stored record key that OnClickEditParcelImpreviousArea loads before
		/// applying the row.
		/// </summary>
		private const string		m_IMPERVIOUSAREAKEYGridColumn			= "gcImperviousAreaKey";
		/// <summary>
		/// Serves as both the resource key and the starting text passed by ref to LoadLocalString.
		/// </summary>
		private const string		m_NOTUNIQUEEffectiveDate			= "NOTUNIQUEEffectiveDate";
		/// <summary>
		/// Checked with CurrentUser.HasAccess and combined with IsCurrent to decide whether the
		/// Create New Version button is shown.
		/// </summary>
		private const int 		PARCEL_VERSIONCHANGE_ACCESSID			= 32380;
		/// <summary>
		/// Full client id given to RefreshParcelLienGrid; if it does not resolve to a GridState
		/// there, that method refreshes every grid in the view instead.
		/// </summary>
		private const string		sgrdParcelLienID					= "_ctl2_grdParcelLien";
		/// <summary>
		/// Moniker given to NewComponent in SetDefaultValues to build the single lien component
		/// that all lien rules reuse.
		/// </summary>
		private const string		m_PARCELLIENMoniker 					= "Welririx.Property.ParcelLien";
		/// <summary>
		/// ID under which the lien component is stored in CompList and looked up again by the lien
		/// rules.
		/// </summary>
		private const string		m_PARCELLIEN						= "ParcelLien";

		/// <summary>
		/// Codes for Result objects built by hand: FAILEDTOLoad is used in DeleteParcelLienRule and
		/// ContactAlreadyAssociated in AddParcelContactDelegate.
		/// </summary>
		public enum AppletErrorCode
		{
			NULLComponentINCompList = 1,
			FAILEDTOCreateAnObject = 2,
			FAILEDTOLoad = 3,
			ContactAlreadyAssociated = 4,
		}

		/// <summary>
		/// Codes passed as the code of error Results in the impervious area, lien and refresh
		/// methods; NOTFOUNDControl is 0.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long NOTFOUNDControl		= 0;
			public const long NULLComponent		= 1;
			public const long FAILEDLoad		= 2;
		}

		/// <summary>
		/// Maps tab page client ids, plus the logical names "Default" and "Contact Popup", to page
		/// or control files; GetPageUrl is its only reader.
		/// </summary>
		private static Hashtable m_htPages;
		/// <summary>
		/// Runs once before the type is first used, so every instance reads the same table and
		/// nothing adds to it afterwards.
		/// </summary>
		static ParcelViewerApplet()
		{
			m_htPages = new Hashtable();
			// Read by PageUrl, InitView and GetMainBusObjPageCollection.
			m_htPages.Add("Default", "ParcelViewer.aspx");
			m_htPages.Add("tpgParcelCreateInfo", "ParcelViewerInfo.ascx");		// even though it says CreateInfo it is really UpdateInfo.
			m_htPages.Add("tpgParcelLegal", "ParcelViewerLegalInfo.ascx");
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
			m_htPages.Add("tpgImperviousArea", "ParcelImperviousArea.ascx");
			// A logical name, not a tab id, used by ContactPopupRule to open the contact search
			// page.
			m_htPages.Add("Contact Popup", "ParcelContactPopup.ascx");
		}

		/// <summary>
		/// The parcel is registered only when the base call succeeds, but the lien component is
		/// registered whenever NewComponent yields an IParcelLien, and a missing lien does not
		/// change the returned result.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			if (result.IsSuccess)
			{
				CompList.Add(Info.Moniker_Parcel, Info.Bind_Parcel);
			}
			IParcelLien parcelLien= NewComponent(m_PARCELLIENMoniker) as IParcelLien;
			if (parcelLien != null)
				CompList.Add(parcelLien, m_PARCELLIEN);
			  
			return result;
		}

		/// <summary>
		/// The parcel created by InitInfoViewer is fetched from CompList, given the parsed key and
		/// loaded; the 800 by 625 window opens only when the load succeeds and finds a row, so with
		/// no row found the load result is returned and no window appears.
		/// </summary>
		public override Result InitView(object key)
		{
			Result result = InitInfoViewer(key, Info.Bind_Parcel);

			IParcel parcel = (IParcel)CompList.GetByID(Info.Bind_Parcel);
			parcel.ParcelKey = ParcelApplet_Util.ParseKey(key);
			// Set before LoadByKey so that it is in effect for this load.
			parcel.ProcessCollectionsRecursively = true;
            
			result = parcel.LoadByKey();
			if (result.IsSuccess && !(result.IsNoDataFound))
			{
				result = OpenWindow(GetPageUrl("Default"), 800, 625);

			}

			return result;
		}

		/// <summary>
		/// Saves the action in applet state before the usual InitView; it stays there until
		/// CleanUpStateSettings clears it.
		/// </summary>
		public Result InitView(string action, object key)
		{
			CurrentAction = action;
			return InitView(key);
		}

		/// <summary>
		/// A null key returns success and changes nothing; otherwise the base call moves to the
		/// next record and the version button is shown again only if that parcel is current and the
		/// user has the access id.
		/// </summary>
		public override Result InfoNextButtonClicked(object p_objParcelKey, bool p_bWindowClosed)
		{
			Result actResult = Result.Success;

			if(p_objParcelKey == null)
				return actResult;

			// Re-initialize the component list data.
			actResult += base.InfoNextButtonClicked(p_objParcelKey, p_bWindowClosed);

			IParcel objParcel = (IParcel)this.CompList.GetByID("Parcel");
			this.SetActionButtonVisible(objParcel.IsCurrent && this.CurrentUser.HasAccess(PARCEL_VERSIONCHANGE_ACCESSID));
			
			return actResult;		
		}

		/// <summary>
		/// Same steps as InfoNextButtonClicked, in the other direction; a null key is again a no-op
		/// that returns success.
		/// </summary>
		public override Result InfoPreviousButtonClicked(object p_objParcelKey, bool p_bWindowClosed)
		{
			Result actResult = Result.Success;
			if(p_objParcelKey == null)
				return actResult;
			
			// Re-initialize the component list data.
			actResult += base.InfoPreviousButtonClicked(p_objParcelKey, p_bWindowClosed);
            
			IParcel objParcel = (IParcel)this.CompList.GetByID("Parcel");
			this.SetActionButtonVisible(objParcel.IsCurrent && this.CurrentUser.HasAccess(PARCEL_VERSIONCHANGE_ACCESSID));
			return actResult;		
		}

		/// <summary>
		/// Clears the button's context menu before adding its one command, so repeated loads do not
		/// stack entries. The menu command routes to CreateNewVersionRule. The visibility command
		/// is sent even when the button is not found. Tabs are set up only when ID is null: each
		/// tab gets this applet's instance id, but only the tpgParcelCreateInfo tab has its content
		/// loaded here.
		/// </summary>
		protected override Result InitialLoad(string ID)
		{
			Result result = Result.Success;

			IParcel objParcel = (IParcel)this.CompList.GetByID(Info.Bind_Parcel);

			// FindControl needs the decorated name, while SetActionButtonVisible passes the plain
			// id in a page command.
			Button objButton = (Button)this.FindControl(GetDecoratedName("cmdCreateNewVersion"));
			if (objButton != null)
			{
				objButton.ContextMenu.Clear();
				objButton.ContextMenu.Add(new MenuCommand("Create New Version", "CreateNewVersionRule"));
			}

			// Display the additional button to set the Parcel Version
			this.SetActionButtonVisible(objParcel.IsCurrent && this.CurrentUser.HasAccess(PARCEL_VERSIONCHANGE_ACCESSID)) ;
			if (ID == null)
			{
				TabPane tpaneParcelInfo = (TabPane)this.FindControl("tpnParcelInfo");
				if (tpaneParcelInfo != null)
				{
					tpaneParcelInfo.ReferenceValue = ID;
				}

				foreach (TabPage tabPageCurrentTab in tpaneParcelInfo.Pages)
				{
					tabPageCurrentTab.AppletId = this.Context.InstanceId;
					// ClientID is compared to the same undecorated id used as the key in
					// m_htPages, so that id also gives the page file to load.
					if (tabPageCurrentTab.ClientID == "tpgParcelCreateInfo")
					{
						result = tabPageCurrentTab.LoadContent(this.GetPageUrl(tabPageCurrentTab.ClientID));
					}
				}
			}	
			return result;
		}

		/// <summary>
		/// Passes false for the path flag, so the URL is "/ParcelViewer.aspx" without PagePath in
		/// front.
		/// </summary>
		public override Result GetMainBusObjPageCollection(out BusObjPageCollection BusObjColl)
		{
			BusObjColl = new BusObjPageCollection();
			BusObjColl.Add(new BusObjPageItem(this.GetPageUrl("Default", false), Info.Moniker_Parcel, Info.Bind_Parcel));

			return Result.Success;
		}

		/// <summary>
		/// Clears the two state values this applet adds, on top of what the base class clears.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			this.ClearStateValue("CurrentAction");
			this.ClearStateValue("CurrentGrid");
		}

		protected override string PageUrl
		{
			get
			{
				return this.GetPageUrl("Default");
			}
		}

		protected string CurrentAction
		{
			// Null until InitView(action, key) saves a value or after CleanUpStateSettings.
			get {return (string)this.GetStateValue("CurrentAction");}
			set {this.SaveStateValue("CurrentAction", value);}
		}

		/// <summary>
		/// Holds the SourceID of the control that opened a popup or child applet, sometimes in
		/// "grid!column" form; RefreshCurrentGrid and OnContactPopupClose read it later.
		/// </summary>
		protected string CurrentGrid
		{
			get {
				string sValue = (string)this.GetStateValue("CurrentGrid");
				if (sValue != null) {
					return sValue;
				}
				// An empty string instead of null lets callers call IndexOf on the value without a
				// null check.
				return "";
			}
			set {this.SaveStateValue("CurrentGrid", value);}
		}

		//********************************
		//*	Start of Rule Delegates		*
		//********************************

		/// <summary>
		/// Automatic Update rule for ParcelAttachment Control
		/// </summary>
		/// <returns></returns>
		public Result UpdateCanceledRule(params object[] args)
        {
            // Callback for the Yes/No box opened by UpdateParcelRule; only a first argument equal
            // to "Yes" calls SetToCurrent, and no arguments or any other answer returns success
            // with no change.
            Result result = Result.Success;

            if (args.Length > 0 && args[0].Equals("Yes"))
            {
                IParcel objParcel = (IParcel)CompList.GetByID(Info.Bind_Parcel);
                if (objParcel != null)
                {
                    result = objParcel.SetToCurrent();
                }
            }
            return result;
        }

		/// <summary>
		/// Does nothing unless ValidatePageControls passes. For a parcel that is effective but not
		/// current, it only shows a warning and leaves the answer to UpdateCanceledRule; nothing is
		/// saved in that branch. Otherwise it runs the update transaction. Duplicate or constraint
		/// codes roll back with "ebParcelID" and mark that field. Any other failure shows a generic
		/// box and rolls back again.
		/// </summary>
		public Result UpdateParcelRule()
        {
            Result result = Result.Success;

            if (ValidatePageControls())
            {
                IParcel objParcel = (IParcel)CompList.GetByID(Info.Bind_Parcel);
                if (objParcel != null)
                {
                    if (objParcel.IsEffective && objParcel.IsCurrent == false)
                    {
                        string sConfirm = LoadLocalString("UpdateParcelWarning");
                        OpenMessageBox(sConfirm, CmdShowMessageBox.MessageBoxType.Warning, new EventDelegate(this.UpdateCanceledRule), CmdShowMessageBox.MessageBoxButton.YesNo);
                    }
                    else
                    {
                        // Success here adds the CmdUpdateRecordSuccess command; duplicate and
                        // constraint codes are handled separately below.
                        result = objParcel.UpdateTransaction();
                        if (result.IsSuccess)
                        {
                            Page.AddCommand(new CmdUpdateRecordSuccess());	//	Display title bar modified icon, and white background for success
                        }
                        else if (result.Code == DataProvider.m_DUPLICATE || result.Code == DataProvider.m_CONSTRAINT)	//	6011 ---> Business logic constraint & 6007-- Integrity Constraint
                        {
                            // The rollback result is replaced at once by the AddCommand result on
                            // the next line.
                            result = objParcel.RollBackTransaction("ebParcelID");
                            result = Page.AddCommand(new CmdSetValidationMsg("ebParcelID", LoadLocalString("DuplicateParcelID")));	//	Display duplicate message
                        }
                    }
                }

                // After the duplicate branch, result holds the AddCommand result, so the generic
                // failure box appears only if that command failed; a failure with any other code
                // from UpdateTransaction comes here directly.
                if (result.HasFailed)
                {
                    OpenMessageBox("Failed to update parcel");
                    result = objParcel.RollBackTransaction();
                }
            }
            return result;
        }

		/// <summary>
		/// Only asks for confirmation and returns success; the new version is created in
		/// CreateNewVersionCanceledRule once the user answers the Yes/No box.
		/// </summary>
		public Result CreateNewVersionRule()
		{
			Result result = Result.Success;

			string sConfirm	 = LoadLocalString("CreateNewVersionWarning");
			OpenMessageBox(sConfirm, CmdShowMessageBox.MessageBoxType.Warning, new EventDelegate(this.CreateNewVersionCanceledRule), CmdShowMessageBox.MessageBoxButton.YesNo);


			return result;
		}

		/// <summary>
		/// Handles the Yes button clicked from the message box for the new parcel version
		/// </summary>
		/// <param name="args"></param>
		/// <returns></returns>
		public Result CreateNewVersionCanceledRule(params object[] args)
		{
			Result result = Result.Success;

			// No arguments, or a first argument other than "Yes", returns success without creating
			// a version.
			if (args.Length > 0 && args[0].Equals("Yes"))
			{
				IParcel objParcel = (IParcel)this.CompList.GetByID(Info.Bind_Parcel);
				IParcel objClone=null;
				// The current version is loaded again either way; a failed CreateNewVersion is
				// returned as it is, before the controls change and the confirmation is shown.
				result=objParcel.CreateNewVersion(out objClone);
				// Now change the Version, First change it to 0.
				objParcel.Version=0;
				objParcel.LoadByID();
				if (result.HasFailed)
					return result;


				// The three controls are found by partial name, and each call overwrites result,
				// so the value returned is that of the last SetControlValueContaining call.
				result = SetControlValueContaining("ebVersion", objParcel.Version.ToString());
				result = SetControlValueContaining("ebExpireDate", objParcel.ExpireDate.ToString());
				result = SetControlValueContaining("CheckBox1", objParcel.IsCurrent);
				string sConfirm	 = LoadLocalString("CreateNewVersionConfirmation");
				OpenMessageBox(sConfirm );

			}
			return result;
		}

		/// <summary>
		/// keys[0] must be a tab page id held in m_htPages; it names both the tab to fill and the
		/// page to load into it, and an empty keys array throws IndexOutOfRangeException.
		/// </summary>
		public Result SwapTabPaneRule(params object[] keys)
		{
			return this.FillTab(this.VContext.SourceID, (string)keys[0], GetPageUrl((string)keys[0]));
		}

		/// <summary>
		/// Reads the GridState of the control that raised the rule and passes it, with the parcel
		/// from CompList and true, to ParcelApplet_Util.FromGrid.
		/// </summary>
		public Result FromGridRule()
		{
			return ParcelApplet_Util.FromGrid(CompList.GetByID(Info.Bind_Parcel), 
					ParcelApplet_Util.GridState(this.GetControlValue(this.VContext.SourceID)), true);
		}

		/// <summary>
		/// CurrentGrid is saved before the child applet opens so that OnAddrPopupClose can refresh
		/// the same grid once the popup returns.
		/// </summary>
		public Result AddressPopupRule()
		{
			Result result = Result.Success;
			CurrentGrid = this.VContext.SourceID;

			result = CallChildApplet("Welririx.Property.AddressPopupApplet", new EventDelegate(OnAddrPopupClose), new object[]{""});

			return result;
		}

		/// <summary>
		/// Closing callback of the address popup. keys[0] may be a GridState, whose SelectedKey is
		/// used, or a boxed int. A key of 1 or less does nothing: with keys = {5} the address is
		/// linked to the parcel, while with no keys iAddressKey stays 1 and success is returned.
		/// </summary>
		public Result OnAddrPopupClose(params object[] keys)
		{
			Result result = Result.Success;
			object keyObject;
			int iAddressKey = 1;		//	The key is assumed to be > 1 (included in the check)

			if (keys!=null && keys.Length>0)
			{
				keyObject=keys[0];

			}
			else
			{
				keyObject=null;
			}

			//	Grid Popup OR a Non-Grid popup
			if (keyObject != null && keyObject is GridState) 
			{
				// Unboxing with (int) needs SelectedKey to hold an int; any other type throws
				// InvalidCastException.
				iAddressKey = (int)((GridState)keyObject).SelectedKey;
			}		
			// A GridState fails this test, so at most one of the two branches sets the key.
			if (keyObject is int)
			{
				iAddressKey = (int)keyObject;
			}
	
			//	If no keys were selected this method is not called, so no need to check for key<1
			if (iAddressKey>1)
			{
				IParcel objParcelComp = (IParcel)CompList.GetByID(Info.Bind_Parcel);
				if (objParcelComp != null)
				{
					IAddressParcelLink objNewAddressParcelLink = (IAddressParcelLink)NewComponent(Info.Moniker_AddressParcelLink);
					
					//	Searching the AddressViewer to see if the selected Address/TaxBill key exists already in the DataBase
					IAddress objAddress = (IAddress)NewComponent("Welririx.Property.Address");
					objAddress.AddressKey = iAddressKey;
					// Any outcome other than success with no data found, including a failed
					// address load, reaches the else branch below and shows the duplicate message.
					result = objAddress.LoadByKey();
					if (result.IsSuccess) //	OK	
					{
						objNewAddressParcelLink.Address = objAddress;
						objNewAddressParcelLink.Parcel = objParcelComp;

						result = objNewAddressParcelLink.LoadByKey();		//	Check to see if the SETable key exists already
					}

					// The link is saved and then added to the parcel's in-memory collection, so
					// the parcel shows the new link without a reload.
					if (result.IsSuccess && result.IsNoDataFound)	//	OK, the SETable does NOT have the key yet
					{
						//	ADD again calls Load -  acts Like CreateOrUpdate as the composite key is empty
						result=objNewAddressParcelLink.Add();
						if (result.IsSuccess)
						{
							objParcelComp.AddressParcelLinks.Add(objNewAddressParcelLink);
						}
					}
					else
					{
						// Key is a DUP, show message within OnAddrPopupClose
						string sDupMsg = "Selected Address is already associated with this Parcel.";
						LoadLocalString(ref sDupMsg, "ParcelAddressIsDup");
						OpenMessageBox(sDupMsg);
					}

					// Runs in both branches, using the grid saved in CurrentGrid by
					// AddressPopupRule.
					this.RefreshCurrentGrid();	//	Now refresh the SETable grid
				}
			}
			return result;
		}

		/// <summary>
		/// Gives the parcel and the source control's GridState to
		/// ParcelApplet_Util.DeleteAddressParcelLink, with true as the last argument.
		/// </summary>
		public Result DeleteAddressLinkRule()
		{
			return ParcelApplet_Util.DeleteAddressParcelLink((IParcel)CompList.GetByID(Info.Bind_Parcel), 
					ParcelApplet_Util.GridState(this.GetControlValue(this.VContext.SourceID)), true);
		}


		/// <summary>
		/// CurrentGrid may name one column as "grid!column". For "gridX!gName", the value is not a
		/// GridState and "!" sits at index 5, so "gridX" is read instead. An index of 0 or less is
		/// not split. Success is always returned, and a non-grid value is left alone.
		/// </summary>
		public Result RefreshCurrentGrid()
		{
			Result result = Result.Success;
			string sCurrent = CurrentGrid;
			object objValue = this.GetControlValue(sCurrent);
			if (!(objValue is GridState) && sCurrent.IndexOf("!") > 0)
			{
				// This indicates that the value is part of a grid (a specific column). We need to refresh the whole grid.
				sCurrent = sCurrent.Substring(0, sCurrent.IndexOf("!"));
				objValue = this.GetControlValue(sCurrent);
			}

			if (objValue is GridState)
			{
				((GridState)objValue).Refresh(true);
			}
			return result;
		}
		
		/// <summary>
		/// Runs only when the grid has added rows. Each row is written into the same component, so
		/// with several added rows only the last row's date and value reach AddParcelImperviousArea
		/// and one record is added. The date is checked against the parcel's loaded collection
		/// first. After a save, the collection is reloaded and the grid refreshed, so later checks
		/// see the new entry.
		/// </summary>
		public Result OnClickAddParcelImpreviousArea()
		{
			Result result = Result.Success;
			GridState objCurrentGrid = GetControlValueContaining(m_PARCELIMPERVIOUSAREAGrid) as GridState;

			if(objCurrentGrid != null)
			{
				if(objCurrentGrid.AddedRows.Count > 0)
				{
					IParcelImperviousArea objParcel = NewComponent(m_PARCELIMPERVIOUSAREAMoniker, this.CurrentUser) as IParcelImperviousArea;

					if(objParcel != null)
					{
						foreach(GridState.GridRow objGridRow in objCurrentGrid.AddedRows)
						{
							objParcel.EffectiveDate = Convert.ToDateTime(objGridRow.Cells[m_EFEECTIVEDATEGridColumn].Value);
							objParcel.ImperviousAreaValue = Converter.CastToInt(objGridRow.Cells[m_IMPERVIOUSAREAVALUEGridColumn].Value);
						}

						IParcel objCurrentParcel = CompList.GetByID(Info.Bind_Parcel) as IParcel;
                        if (objCurrentParcel != null)
						{
							// Compares against the parcel's in-memory ParcelImperviousAreas, which
							// is why every add, edit and delete reloads that collection
							// afterwards.
							bool blnIsEffectiveDateUnique = ValidateEffectiveDateForUniqueness(objCurrentParcel, objParcel.EffectiveDate);
							if (blnIsEffectiveDateUnique)
							{
								// The new record takes the parcel key of the parcel shown in this
								// applet.
								objParcel.Parcel.ParcelKey = objCurrentParcel.ParcelKey;
								result += objParcel.AddParcelImperviousArea();
								if(result.IsSuccess)
                                {
									result += objCurrentParcel.ParcelImperviousAreas.Load();
								}

								if(result.IsSuccess)
								{
									result += objCurrentGrid.Refresh(true);
								}
							}
							else
							{
								string sNotUniqueEffeciveDate = m_NOTUNIQUEEffectiveDate;
								// sNotUniqueEffeciveDate starts as the resource key and is passed
								// by ref to receive the localized text.
								result += ServerApplication.Strings.LoadLocalString(ref sNotUniqueEffeciveDate, this, m_NOTUNIQUEEffectiveDate);
								// highlight the error which is causing the problem
								result += this.Page.AddCommand(new CmdSetValidationMsg(GetDecoratedName(m_PARCELIMPERVIOUSAREAGrid) + "!" + m_EFEECTIVEDATEGridColumn, sNotUniqueEffeciveDate));
							}
						}
						else
						{
							result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null object Parcel in OnClickAddParcelImpreviousArea(). ");
						}

                    }
					else
					{
						result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create object of ParcelImperviousArea in OnClickAddParcelImpreviousArea(). ");
					}
				}

			}
			else
			{
				result += new Welririx.Core.Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to find control named " + m_PARCELIMPERVIOUSAREAGrid + " in OnClickAddParcelImpreviousArea().");
			}
			return result;

		}

		/// <summary>
		/// Handles only the first updated row. The stored record is loaded by the key column, and
		/// the uniqueness check runs only if the row's date differs from the stored one. A row kept
		/// at its stored date therefore never clashes with its own entry. If the date changes to
		/// another date, that new date is checked against every entry in the collection.
		/// </summary>
		public Result OnClickEditParcelImpreviousArea()
		{
			Result result = Result.Success;
			GridState objCurrentGrid = GetControlValueContaining(m_PARCELIMPERVIOUSAREAGrid) as GridState;

			if(objCurrentGrid != null)
			{
				if(objCurrentGrid.UpdatedRows.Count > 0)
				{
					IParcelImperviousArea objParcel = NewComponent(m_PARCELIMPERVIOUSAREAMoniker, this.CurrentUser) as IParcelImperviousArea;
					if(objParcel != null)
					{	
                        GridState.GridRow objGridRow = objCurrentGrid.UpdatedRows[0];
						
						
						IParcel objCurrentParcel = CompList.GetByID(Info.Bind_Parcel) as IParcel;
						if (objCurrentParcel != null)
						{
							objParcel.ParcelImperviousAreaKey = Converter.CastToInt(objGridRow.Cells[m_IMPERVIOUSAREAKEYGridColumn].Value);
					
							result += objParcel.LoadByKey();
							if(result.IsSuccess)
							{
								bool blnIsEffectiveDateUnique = true;
								// Convert.ToDateTime turns the cell value into a DateTime, and
								// Equals compares it in full, time of day included.
								if (!(objParcel.EffectiveDate.Equals(Convert.ToDateTime(objGridRow.Cells[m_EFEECTIVEDATEGridColumn].Value))))
								{
									blnIsEffectiveDateUnique = ValidateEffectiveDateForUniqueness(objCurrentParcel, Convert.ToDateTime(objGridRow.Cells[m_EFEECTIVEDATEGridColumn].Value));
								}

								if (blnIsEffectiveDateUnique)
								{
									objParcel.EffectiveDate = Convert.ToDateTime(objGridRow.Cells[m_EFEECTIVEDATEGridColumn].Value);
									objParcel.ImperviousAreaValue = Converter.CastToInt(objGridRow.Cells[m_IMPERVIOUSAREAVALUEGridColumn].Value);
									result += objParcel.UpdateParcelImperviousArea();
									if(result.IsSuccess)
									{
										result += objCurrentParcel.ParcelImperviousAreas.Load();
									}

									if(result.IsSuccess)
									{
										result += objCurrentGrid.Refresh(true);
									}
								}
								else
								{
									string sNotUniqueEffeciveDate = m_NOTUNIQUEEffectiveDate;
									result += ServerApplication.Strings.LoadLocalString(ref sNotUniqueEffeciveDate, this, m_NOTUNIQUEEffectiveDate);
									// highlight the error which is causing the problem
									result += this.Page.AddCommand(new CmdSetValidationMsg(GetDecoratedName(m_PARCELIMPERVIOUSAREAGrid) + "!" + m_EFEECTIVEDATEGridColumn, sNotUniqueEffeciveDate));

								}
							}
							else
							{
								result += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load object ParcelImperviousArea in OnClickUpdateParcelImpreviousArea().");
							}
						}
						else
						{
							result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null object Parcel in CompList in OnUpdateAddParcelImpreviousArea(). ");
						}

                    }
					else
					{
						result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create object of ParcelImperviousArea in OnUpdateAddParcelImpreviousArea(). ");
					}
				}

			}
			else
			{
				result += new Welririx.Core.Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to find control named " + m_PARCELIMPERVIOUSAREAGrid + " in OnClickUpdateParcelImpreviousArea().");
			}
			return result;
		}
		
		/// <summary>
		/// Handles only the first deleted key and acts only when it converts to more than 1. The
		/// record is loaded by that key before it is deleted, and a failed load gives a FAILEDLoad
		/// error. The grid itself is not refreshed here.
		/// </summary>
		public Result OnClickDeleteParcelImpreviousArea()
		{
			Result result = Result.Success;
			GridState objCurrentGrid = GetControlValueContaining(m_PARCELIMPERVIOUSAREAGrid) as GridState;

			if(objCurrentGrid != null)
			{
				if(objCurrentGrid.DeletedKeys.Count > 0)
				{
					IParcelImperviousArea objParcel = NewComponent(m_PARCELIMPERVIOUSAREAMoniker, this.CurrentUser) as IParcelImperviousArea;
					if(objParcel != null)
					{						                        
						//if there are new rows in the grid due to a sorting, the deletedkeys might be non-zero, confirm that the delete key is non-zero before a delete
						if(Converter.CastToInt(objCurrentGrid.DeletedKeys[0]) > 1)	//	KEY > 1
						{
							objParcel.ParcelImperviousAreaKey = Converter.CastToInt(objCurrentGrid.DeletedKeys[0]);
					
							result += objParcel.LoadByKey();
							if(result.IsSuccess)
							{
								// The collection reload runs whether or not the delete succeeded,
								// and both results are added to result.
								result += objParcel.DeleteParcelImperviousArea();
								// Reloaded as after an add or edit, so the grid and the next
								// uniqueness check no longer see the deleted entry.
								result += ((IParcel)CompList.GetByID(Info.Bind_Parcel)).ParcelImperviousAreas.Load();
							}
							else
							{
								result += new Welririx.Core.Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Unable to load object ParcelImperviousArea in OnClickDeleteParcelImpreviousArea().");
							}
						}
					}
					else
					{
						result += new Welririx.Core.Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Unable to create object of ParcelImperviousArea in OnDeleteAddParcelImpreviousArea(). ");
					}
				}
			}
			else
			{
				result += new Welririx.Core.Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error, "Unable to find control named " + m_PARCELIMPERVIOUSAREAGrid + " in OnClickDeleteParcelImpreviousArea().");
			}

			return result;
		}

		
		/// <summary>
		/// Saves changes made in the Parcel Lien Grid
		/// </summary>
		/// <returns></returns>
        public Result ParcelLienEditRule()
        {
            // The flags are worked out only for a Billing licensee. resolved means the stored lien
            // has a code, employee or date other than blank (" " or the default date).
            // toBeResolved means the grid row changes those fields. toBeUnresolved ends up as
            // toBeResolved with nothing stored yet. toBeResolvedResult means a stored field was
            // cleared or a stored date was changed. When either of the last two is set and
            // delinquency history exists, a message box replaces the save.
            Result result = Result.Success;
            GridState objGrid = null;
            bool resolved = false;
            bool toBeResolved = false;
            bool toBeUnresolved = false;
            bool toBeResolvedResult = false;

            // A null value passes the cast, but a value that is not a GridState throws
            // InvalidCastException.
            objGrid = (GridState)GetControlValue(GetDecoratedName("grdParcelLien"));
            if (objGrid != null && objGrid.UpdatedRows.Count > 0)
            {
                IParcelLien objParcelLien = (IParcelLien)CompList.GetByID(m_PARCELLIEN);
                if (objParcelLien != null)
                {
                    // loop through all the updated rows but really there can only be 1 updated row
                    foreach (GridState.GridRow objGridRow in objGrid.UpdatedRows)
                    {
                        resolved = false;
                        toBeResolved = false;
                        toBeUnresolved = false;
                        toBeResolvedResult = false;

                        // The key cell must box an int for this unboxing cast.
                        objParcelLien.LienKey = (int)objGridRow.Cells["alvtKeyCol"].Value;
                        result = objParcelLien.LoadByKey();
                        // Without the Billing license all four flags stay false, so the row is
                        // simply bound and saved further down.
                        if (result.IsSuccess && CurrentUser.HasLicense("Billing"))
                        {
                            // the stored lien already holds resolution data
                            if (!(objParcelLien.Resolution.Code.Equals(" ") &&
                                objParcelLien.ResolvedBy.EmployeeID.Equals(" ") &&
                                objParcelLien.ResolvedDateTime.Equals(NullDefault.DateTimeDefault)))
                                resolved = true;
                            // With a stored resolution, any difference in code, employee or date
                            // between the row and the stored lien counts as a change.
                            if (resolved)
                            {
                                if (!(objParcelLien.Resolution.Code.Equals((string)objGridRow.Cells["alvtResolution"].Value) &&
                                    objParcelLien.ResolvedBy.EmployeeID.Equals((string)objGridRow.Cells["alvtResolvedBy"].Value) &&
                                    objParcelLien.ResolvedDateTime.Equals((DateTime)objGridRow.Cells["alvtResolvedDTTM"].Value)))
                                    toBeResolved = true;
                            }

                            // With nothing stored, a non-empty code or employee in the row, or a
                            // date different from the stored one, counts as a change.
                            if (!resolved)
                            {
                                // condition a for where the EmployeeId and Resolution code are empty
                                if (!NullDefault.StringDefault.Equals(objGridRow.Cells["alvtResolution"].Value.ToString()) ||
                                    !NullDefault.StringDefault.Equals(objGridRow.Cells["alvtResolvedBy"].Value.ToString()) ||
                                    !objParcelLien.ResolvedDateTime.Equals((DateTime)objGridRow.Cells["alvtResolvedDTTM"].Value))
                                    toBeResolved = true;
                            }

                            // condition b if the stored resolution fields are all empty
                            if (toBeResolved && objParcelLien.Resolution.Code.Equals(" "))
                            {
                                // All three stored fields blank is the same test as resolved being
                                // false, so toBeUnresolved equals toBeResolved with no stored
                                // resolution.
                                if (objParcelLien.ResolvedDateTime.Equals(NullDefault.DateTimeDefault) &&
                                objParcelLien.ResolvedBy.EmployeeID.Equals(" "))
                                    toBeUnresolved = true;
                            }

                            // For a lien already resolved, the result flag is set when the row
                            // empties a field that was filled, or changes a stored date that was
                            // not the default.
                            if (toBeResolved)
                            {
                                if (resolved)
                                {
                                    // leave when no resolution field was cleared and the resolved date is unchanged or empty
                                    if (!((objParcelLien.Resolution.Code.Equals(" ") || !NullDefault.StringDefault.Equals(objGridRow.Cells["alvtResolution"].Value.ToString())) &&
                                        (objParcelLien.ResolvedBy.EmployeeID.Equals(" ") || !NullDefault.StringDefault.Equals(objGridRow.Cells["alvtResolvedBy"].Value.ToString())) &&
                                        (objParcelLien.ResolvedDateTime.Equals((DateTime)objGridRow.Cells["alvtResolvedDTTM"].Value) ||
                                        objParcelLien.ResolvedDateTime.Equals(NullDefault.DateTimeDefault))))
                                        toBeResolvedResult = true;
                                }
                            }
                        }

                        if (result.IsSuccess)
                        {
                            // The row's values are copied into the lien before any save or
                            // message, so the checks below on EmployeeID and ResolvedDateTime read
                            // the row's values.
                            ParcelApplet_Util.BindGridRowToLien(objParcelLien, objGridRow);

                            // Either flag leads to a delinquency history lookup; only when none is
                            // found is the lien saved here directly.
                            if (toBeUnresolved || toBeResolvedResult)  
                            {
                                IDelinquencyHistoryCollection delinHistoryColl = NewComponent("Welririx.Billing.DelinquencyHistoryCollection", CurrentUser) as IDelinquencyHistoryCollection;
                                if (delinHistoryColl != null)
                                {
                                    DBOperativeCollection dbOpColl = new DBOperativeCollection();
                                    // Loads the delinquency history rows whose lien key equals
                                    // this lien's LienKey.
                                    dbOpColl.Add(new IDOperativeByCommonID("Billing", "DelinquencyHistory.AddressLien.LienKey", ComparisonOperator.Equals, objParcelLien.LienKey));
                                    result += delinHistoryColl.Load(dbOpColl);
                                    if (result.IsSuccess && !(result.IsNoDataFound))
                                    {
                                        // Each of the three boxes routes its answer to
                                        // ResolveLienEventHandler, which acts only on "Yes", so
                                        // only the YesNo box in the last branch can lead to a
                                        // resolution; the lien is not saved in any of them.
                                        if (toBeResolvedResult)
                                        {
                                            string sMessage = LoadLocalString("ClearResolvedLien");
                                            string sTitle = LoadLocalString("ResolveLienMessageTitle");
                                            result += OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Information, sTitle, NullDefault.StringDefault, new EventDelegate(this.ResolveLienEventHandler), CmdShowMessageBox.MessageBoxButton.OK);
                                        }
                                        else
                                            if (objParcelLien.ResolvedBy.EmployeeID.Length < 1 || objParcelLien.ResolvedDateTime.Equals(NullDefault.DateTimeDefault))
                                            {
                                                // Reached when the row leaves the employee empty or
                                                // the resolved date at its default.
                                                string sMessage = LoadLocalString("RequiredColumnsForResolveLien");
                                                string sTitle = LoadLocalString("ResolveLienMessageTitle");
                                                result += OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Information, sTitle, NullDefault.StringDefault, new EventDelegate(this.ResolveLienEventHandler), CmdShowMessageBox.MessageBoxButton.OK);
                                            }
                                            else
                                            {
                                                string sMessage = LoadLocalString("ResolveLien");
                                                string sTitle = LoadLocalString("ResolveLienMessageTitle");
                                                result += OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Warning, sTitle, NullDefault.StringDefault, new EventDelegate(this.ResolveLienEventHandler), CmdShowMessageBox.MessageBoxButton.YesNo);
                                            }
                                    }
                                    else
                                    {
                                        // With no delinquency history, or with a failed lookup,
                                        // the bound lien is saved and the lien grid refreshed.
                                        result += objParcelLien.Update();
                                        if (result.IsSuccess)
                                        {
                                            result += this.RefreshParcelLienGrid(sgrdParcelLienID);
                                        }
                                    }

                                }
                                else
                                {
                                    result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed to create a new object of AccountDelinquency in ParcelLienEditRule");
                                }
                            }
                            else
                                if (result.IsSuccess)
                                {
                                    result += objParcelLien.Update();
                                    if (result.IsSuccess)
                                    {
                                        result += this.RefreshParcelLienGrid(sgrdParcelLienID);
                                    }
                                }
                        }
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Failed to repopulate the ParcelLien object from Complist in ParcelLienEditRule");
                }

            }
            return result;
		}

		/// <summary>
		/// Answer handler for the lien message boxes; it needs "Yes" and the Billing license. It
		/// uses the same CompList lien that ParcelLienEditRule filled from the grid row, so it
		/// resolves the lien with the row's values.
		/// </summary>
		public Result ResolveLienEventHandler(params object[] args)
		{
			Result result = Result.Success;

			if(args.Length > 0 && args[0].Equals("Yes") && CurrentUser.HasLicense("Billing"))
			{
				IParcelLien objParcelLien = (IParcelLien)CompList.GetByID(m_PARCELLIEN);
				if (objParcelLien != null)
				{
					result += objParcelLien.ResolveLienOutOfBilling();
					if (result.IsSuccess)
					{
						result +=  RefreshParcelLienGrid(sgrdParcelLienID);
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Failed to repopulate the ParcelLien object from Complist in ResolveLienEventHandler");
				}
			}
			return result;
		}

		/// <summary>
		/// Reloads the parcel and refreshes the given grid, or all grids
		/// </summary>
		private Result RefreshParcelLienGrid( string p_sControlID	)
		{
			// Reloads the parcel by key before any grid refresh; if the given id does not hold a
			// GridState, every GridState in the view's control values is refreshed instead.
			Result result = Result.Success;
			IParcel objParcelComp = (IParcel)CompList.GetByID("Parcel");
			if (objParcelComp!=null)
			{
				result += objParcelComp.LoadByKey();
				if (result.IsSuccess)
				{
					object ctrlValue=GetControlValue(p_sControlID);
					if (ctrlValue  is GridState)
					{
						((GridState)ctrlValue).Refresh(true);
					}
					else
					{
						// Refresh all grids
						IDictionaryEnumerator valueEnum = VContext.ControlValues.GetEnumerator();
						if (valueEnum != null)
						{
							while (valueEnum.MoveNext() ) 
							{
								if (valueEnum.Value is GridState)
								{
									GridState gridState = valueEnum.Value as GridState;
									gridState.Refresh(true);
								}
							}
						}
					}	

				}
			}
			else
			{
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Failed to repopulate the Address object from Complist in RefreshParcelLienGrid");
			}
			return result;
		}

		/// <summary>
		/// Handles only the first deleted key. For a Billing licensee, pending line items for the
		/// lien block the delete and show an error box instead. If the pager stays null, neither
		/// the delete nor the message happens. Without the license the lien is deleted directly.
		/// The lien grid is refreshed whenever result is still a success.
		/// </summary>
		public Result DeleteParcelLienRule()
		{
			Result result = Result.Success;
			GridState objGrid = null;

			objGrid = (GridState)GetControlValue(GetDecoratedName("grdParcelLien"));
			if (objGrid != null) 
			{
				IParcelLien objParcelLien = (IParcelLien)CompList.GetByID(m_PARCELLIEN);
				if (objParcelLien != null)
				{
					System.Collections.ArrayList deletedKeys = objGrid.DeletedKeys;

					// there can only be 1 deleted row
					if(deletedKeys.Count > 0)
					{
						objParcelLien.LienKey = (int)deletedKeys[0];
						result = objParcelLien.LoadByKey();
						if (result.IsSuccess && !(result.IsNoDataFound))
						{
							
							if (CurrentUser.HasLicense("Billing"))
							{
								ILineItemPendingStatesCollection lineItemPendingStatesCollection = (ILineItemPendingStatesCollection)NewComponent("Welririx.Billing.LineItemPendingStatesCollection");
								if (lineItemPendingStatesCollection != null)
								{
									DataSetPager dataSetPager = null;
									result += lineItemPendingStatesCollection.GetPendingLineItemsForParcelLien(objParcelLien.LienKey, true, ref dataSetPager); 
									if (dataSetPager != null)
									{
										// Reads row count from the first table only.
										if (dataSetPager.Tables[0].Rows.Count > 0)
										{
											string sMessage = LoadLocalString("DeleteLien");
											result += OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Error);
										}
										else
										{
											result += objParcelLien.Delete();
										}
									}
								}
								else
								{
									result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error, "Failed to create a new object of LineItemPendingStatesCollection in DeleteParcelLienRule");
								}
							}
							else
							{
								result += objParcelLien.Delete();
							}
						}
						else
						{
							result += new Result(this, (long)AppletErrorCode.FAILEDTOLoad, ResultSeverity.Error, "Failed to load Lien for LienKey =" +objParcelLien.LienKey+" in DeleteParcelLienRule");
						}

						if (result.IsSuccess)
						{
							result +=  RefreshParcelLienGrid(sgrdParcelLienID);
						}
					}//if deleted keys > 0
				}
				else
				{
					result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Failed to repopulate the ParcelLien object from Complist in DeleteParcelLienRule");
				}

			} // if objGrid != null

			return result;
		}

        /// <summary>
        /// CurrentGrid is saved before the child applet opens so AddParcelContactDelegate can
        /// refresh the same grid afterwards.
        /// </summary>
        public Result AddParcelContactRule()
		{
			Result result = Result.Success;

			CurrentGrid = this.VContext.SourceID;

			result = CallChildApplet("Welririx.Property.ParcelContactLinkApplet", new EventDelegate(AddParcelContactDelegate), new object[0]);
			
			return result;
        }

		/// <summary>
		/// Each updated row is matched to a loaded contact link by "gLinkKey" against CompositeKey,
		/// and only the first match is updated. The row's owner flag, dates, percent and capacity
		/// code are copied into it. Unboxing casts require the cells to hold DateTime and double
		/// values. The grid named by CurrentGrid is refreshed even when the source is not a grid.
		/// </summary>
		public Result UpdateParcelContactRule()
		{
			Result result = Result.Success;
			object value=GetControlValue(this.VContext.SourceID);

			if (value is GridState) 
			{
				Welririx.UI.Web.Controls.GridState.GridRowCollection updatedRows= ((GridState)value).UpdatedRows;
				IParcel parcel= (IParcel)CompList.GetByID(Info.Bind_Parcel);
				foreach (GridState.GridRow updatedRow in updatedRows)
				{
					foreach (IParcelContactLink parcelContactLink in parcel.ParcelContactLinks)
					{
						// The cell is cast to string, so == compares the text, not the references.
						if ((string)updatedRow.Cells["gLinkKey"].Value == parcelContactLink.CompositeKey)
						{
							parcelContactLink.IsPrimaryOwner=Converter.StringToBoolean(updatedRow.Cells["gc_b_IsPrimaryOwner"].Value.ToString());
							parcelContactLink.OwnFromDate=(DateTime)updatedRow.Cells["gc_b_FromDate"].Value;
							parcelContactLink.OwnToDate=(DateTime)updatedRow.Cells["gc_b_ToDate"].Value;
							parcelContactLink.OwnPercent=(double)updatedRow.Cells["gc_b_OwnPercent"].Value;
							// A new capacity component is built with only Code set and replaces
							// the link's existing one.
							IContactCapacityCode capacity = (IContactCapacityCode) this.NewComponent("Welririx.Property.ContactCapacityCode");
							capacity.Code=updatedRow.Cells["gContactCapacity"].Value.ToString();
							parcelContactLink.ContactCapacity = capacity;
							// A failed update transaction is returned to the caller.
							result += ParcelApplet_Util.UpdateTransaction(parcelContactLink);
							break;
						}
					}
				}
			}
			RefreshCurrentGrid();
			return result;
		}


		/// <summary>
		/// objects[0] is the contact link returned by the child applet. It counts as a duplicate
		/// when a loaded link has the same parcel key, contact key and OwnFromDate. For example,
		/// contact 7 from a given date already linked means a warning and no add, while contact 7
		/// from another date is added. The grid is refreshed only when result is still a success
		/// after the duplicate check.
		/// </summary>
		public Result AddParcelContactDelegate(params object[] objects)
		{
			Result result = Result.Success;

			if (objects != null && objects.Length > 0)
			{
				IParcel parcel = (IParcel) CompList.GetByID(Info.Bind_Parcel);
				if (parcel != null)
				{
					// first get the parcel contact link
					IParcelContactLink link = (IParcelContactLink) objects[0];
					// The parcel object is assigned to the link's ParcelKey property so the
					// duplicate test below compares the same parcel key.
					link.ParcelKey = parcel;
	
					// check for duplicates first
					foreach (IParcelContactLink tempLink in parcel.ParcelContactLinks)
					{
						if (tempLink.ParcelKey.ParcelKey == link.ParcelKey.ParcelKey &&
							tempLink.ContactKey.ContactKey == link.ContactKey.ContactKey &&
							tempLink.OwnFromDate == link.OwnFromDate)
						{
							// duplicate found
							string sMessage = LoadLocalString("DuplicateAssociatedContact");
							// result is replaced by a warning carrying the localized text, and the
							// loop stops at the first duplicate.
							result = new Result((long) AppletErrorCode.ContactAlreadyAssociated, ResultSeverity.Warning, sMessage);
							break;
						}
					}

					if (result.IsSuccess)
					{
						// we got a new one
						result += link.Add();
						if (result.IsSuccess)
						{
							// The saved link is also added to the loaded collection, so later
							// duplicate checks and updates see it without a reload.
							result += parcel.ParcelContactLinks.Add(link);
						}
						RefreshCurrentGrid();
					}
				}
			}
			return result;
		}

		public Result ContactPopupRule()
		{
			Result result = Result.Success;

			// Saved so that OnContactPopupClose knows which grid and column opened the search.
			CurrentGrid = this.VContext.SourceID;

			result = OpenCustomSearchWindow(new EventDelegate(this.OnContactPopupClose), true, false, GetPageUrl("Contact Popup"));
			
			return result;

        }

		/// <summary>
		/// Here SelectedKey is read as a string and parsed with ParseKey, unlike the int key of the
		/// address popup. Keys of 1 or less do nothing. The link is not saved. When the contact is
		/// not linked yet, its last name, first name and key are written into the grid's editor
		/// record, but only if the saved column is "gName". An existing link shows the duplicate
		/// message, and a failed load returns its failure with no message.
		/// </summary>
		public Result OnContactPopupClose(params object[] objects)
		{
			Result result = Result.Success;

			int key = 0;
			GridState gridState = null;

			if (objects != null && objects.Length > 0)
			{
				if (objects[0] is GridState)
				{
					gridState = (GridState)objects[0];
					// The cast requires SelectedKey to be a string or null.
					string sKeys = (string)gridState.SelectedKey;
					if (sKeys != null && sKeys.Length > 0)
					{
						key = ParcelApplet_Util.ParseKey(sKeys);
					}				
				}
			}

			//	If no keys were selected this method is not called, so no need to check for key<1
			if (key > 1)
			{
				IParcel objParcelComp = (IParcel)CompList.GetByID(Info.Bind_Parcel);
				if (objParcelComp != null)
				{
					IParcelContactLink objNewParcelContactLink = (IParcelContactLink)NewComponent("Welririx.Property.ParcelContactLink");
					
					//	Searching the ContactViewer to see if the selected Address/TaxBill key exists already in the DataBase
					IContact objContact = (IContact)NewComponent("Welririx.Resources.Contact");
					objContact.ContactKey = key;
					result = objContact.LoadByKey();
					if (result.IsSuccess) //	OK	
					{
						objNewParcelContactLink.ParcelKey = objParcelComp;
						objNewParcelContactLink.ContactKey = objContact;

						result = objNewParcelContactLink.LoadByKey();			//	Check to see if the SETable key exists already
					}

					if (result.IsSuccess && result.IsNoDataFound)            //	OK, the SETable does NOT have the key yet
					{
						//	be default copy this into the app
						string					sGrid = CurrentGrid;
						string					sColumn = "";
						// For "grdContacts!gName" the split gives sGrid "grdContacts" and sColumn
						// "gName"; without a "!" the column stays empty and no cell is written.
						int						iPosDot = sGrid.IndexOf("!");
                        
						if (iPosDot > 0)
						{
							sColumn = sGrid.Substring(iPosDot + 1);
							sGrid = sGrid.Substring(0, iPosDot);
						}

						object ctrlValue = GetControlValue(sGrid);
						if (ctrlValue is GridState)
						{
							GridState objGrid = (GridState)ctrlValue;

							if (sColumn.Equals("gName"))
							{
								// "_EDITOR_RECORD_" is the row id passed to SetCellValue for all
								// three writes.
								objGrid.SetCellValue("_EDITOR_RECORD_", objGrid.Columns[sColumn], objNewParcelContactLink.ContactKey.Identity.LastName);
								objGrid.SetCellValue("_EDITOR_RECORD_", objGrid.Columns["gFirstName"], objNewParcelContactLink.ContactKey.Identity.FirstName);
								objGrid.SetCellValue("_EDITOR_RECORD_", objGrid.Columns["gc_b_gContactKey"], key);
							}
						}
					}
					else if (result.IsSuccess && !(result.IsNoDataFound))
					{
						// Key is a DUP, show message
						string sDupMsg = "Selected Contact is already associated with this Parcel.";
						LoadLocalString(ref sDupMsg, "ParcelContactIsDup");
						OpenMessageBox(sDupMsg);
					}
				}
			}
			return result;
		}





		//******************************
		//*	End of Rule Delegates		*
		//******************************
		private string GetPageUrl(string sPageName)
		{
			// Defaults to putting PagePath in front of the page file.
			return this.GetPageUrl(sPageName, true);
		}

		private string GetPageUrl(string sPageName, bool bPagePath)
		{
			// "tpgParcelLog" gives PagePath + "/ParcelLog.ascx", or "/ParcelLog.ascx" with the
			// flag false; a name missing from the table gives a null entry, which Format writes as
			// empty, leaving the URL ending in "/".
			return string.Format("{0}/{1}", (bPagePath?this.PagePath:""), (string)m_htPages[sPageName]);
		}
		
		/// <summary>
		/// Returns false on the first entry whose EffectiveDate equals the given date exactly,
		/// ticks included; an empty collection gives true.
		/// </summary>
		private bool ValidateEffectiveDateForUniqueness(IParcel p_objParcel, DateTime p_dtEffectiveDate)
		{
			bool blnIsEffecitiveDateUnique = true;
			
			foreach (IParcelImperviousArea objParcelImperviousArea in p_objParcel.ParcelImperviousAreas)
			{
				if (objParcelImperviousArea.EffectiveDate.Equals(p_dtEffectiveDate))
				{
					blnIsEffecitiveDateUnique = false;
					break;
				}
			}
			
			return blnIsEffecitiveDateUnique;
		}

		private Result SetActionButtonVisible(bool IsVisible)
		{
			// The button is found by its undecorated id through a page command, while InitialLoad
			// uses the decorated name with FindControl.
			Result actResult = Result.Success;

			//	Display the Create New Version
			actResult +=  Page.AddCommand(new CmdSetInternalButtonVisible("cmdCreateNewVersion", IsVisible));
			return actResult;
		}
		/// <summary>
		/// Refreshes the grid and populates it with the current list of Addresses
		/// </summary>
		
		private Result RefreshAddressGrid()
		{
			// A non-null value that is not a GridState makes the cast throw; a null value leaves
			// the result at success.
			Result result = Result.Success;

			// Get the control value of the grid.  if there are updates do NOT overwrite the current contents
			GridState objComponent = (GridState) this.GetControlValue(GetDecoratedName("gridAddressLinks"));

			if (objComponent != null)
			{
				result = objComponent.Refresh(true);
			}

			return result;
		}

		/// <summary>
		/// Starts a new transaction and adds the component
		/// </summary>
		/// <param name="piComponent"></param>
		/// <returns></returns>
		private Result AddComponent(IComponent piComponent)
		{
			// Wraps one Add in its own transaction: success commits and failure rolls back. An
			// exception from Add becomes an error Result with code 0 instead of escaping. The
			// commit and rollback results are not added to the returned result.
			Result result = Result.Success;

			this.CurrentUser.GetProvider().BeginTransaction();
			try
			{
				result = piComponent.Add();
			}
			catch(Exception ex)
			{
				result += new Result(0, ResultSeverity.Error, ex);
			}
			finally
			{
				// commit or roll back the transaction depending on the result.
				if (result.IsSuccess)
				{
					this.CurrentUser.GetProvider().Commit();
				}
				else
				{
					this.CurrentUser.GetProvider().Rollback();
				}
			}

			return result;
		}

		/// <summary>
		/// Same transaction frame as AddComponent, so each link deleted by DeleteAddressLink is
		/// committed or rolled back on its own.
		/// </summary>
		private Result DeleteComponent(IComponent piComponent)
		{
			Result result = Result.Success;

			this.CurrentUser.GetProvider().BeginTransaction();
			try
			{
				result += piComponent.Delete();
			}
			catch(Exception ex)
			{
				result += new Result(0, ResultSeverity.Error, ex);
			}
			finally
			{
				// commit or roll back the transaction depending on the result.
				if (result.IsSuccess)
				{
					// A successful delete takes the commit's result; a failed one keeps its
					// error after the rollback.
					result = this.CurrentUser.GetProvider().Commit();
				}
				else
				{
					result += this.CurrentUser.GetProvider().Rollback();
				}
			}

			return result;
		}

		/// <summary>
		/// The link gets the address key and the parcel's key and is loaded first; Add runs only
		/// when no row is found, so an existing link is left as it is and the load result is
		/// returned.
		/// </summary>
		private Result AddAddressLink(int piAddressKey)
		{
			Result result = Result.Success;

			IParcel objParcelComp = (IParcel) this.CompList.GetByID(Info.Bind_Parcel);
			if (objParcelComp != null)
			{
				IAddressParcelLink objLink = (IAddressParcelLink) this.NewComponent(Info.Moniker_AddressParcelLink);
				objLink.Address.AddressKey = piAddressKey;
				objLink.Parcel.ParcelKey = objParcelComp.ParcelKey;

				result += objLink.LoadByKey();
				if (result.IsNoDataFound)
				{
					// Key is unique, call Add, not Load
					result += this.AddComponent(objLink);
				}
			}
			return result;
		}

		/// <summary>
		/// Deletes every link in the parcel's loaded collection whose address key matches; the
		/// collection is not reloaded here, which callers do through AddressParcelLinks.Load.
		/// </summary>
		private Result DeleteAddressLink(int piAddressKey)
		{
			Result result = Result.Success;

			IParcel objParcelComp = (IParcel) this.CompList.GetByID(Info.Bind_Parcel);
			if (objParcelComp != null)
			{
				foreach (IAddressParcelLink objLink in objParcelComp.AddressParcelLinks)
				{
					if (piAddressKey.Equals(objLink.Address.AddressKey))
					{
						result += this.DeleteComponent(objLink);
					}
				}
			}

			return result;
		}

		/// <summary>
		/// Adds address link to parcel
		/// </summary>
		/// <param name="complist"></param>
		/// <returns></returns>
		public Result OnSelectFromMapDrawer(ComponentList complist)
		{
			// Only IAddress values from the component list are linked and others are skipped.
			// bRefresh is set when result is still a success right after an add. Links are then
			// reloaded before the address grid refresh so the grid reflects the new links.
			Result result = Result.Success;
			bool bRefresh = false;

			IParcel parcel = (IParcel) this.CompList.GetByID(Info.Bind_Parcel);

			// The enumerator yields dictionary entries, and only each entry's Value is used.
			IDictionaryEnumerator comps = (IDictionaryEnumerator) complist.GetEnumerator();
			if (comps != null)
			{
				while (comps.MoveNext() )
				{
					IComponent comp = comps.Value as IComponent;

					if (comp != null)
					{
						if (comp is IAddress)
						{
							result += this.AddAddressLink(((IAddress) comp).AddressKey);
							if (result.IsSuccess)
							{
								bRefresh = true;
							}
						}
					}
				}
				
				if (bRefresh)
				{
					parcel.AddressParcelLinks.Load();
					this.RefreshAddressGrid();
				}
			}

			return result;
		}

		/// <summary>
		/// Removes address link from parcel
		/// </summary>
		/// <param name="complist"></param>
		/// <returns></returns>
		public Result OnRemoveFromMapDrawer(ComponentList complist)
		{
			// Mirrors OnSelectFromMapDrawer: each IAddress unlinks every matching link. The links
			// are reloaded and the address grid refreshed once at least one delete leaves result a
			// success.
			Result result = Result.Success;
			bool bRefresh = false;

			IDictionaryEnumerator comps = (IDictionaryEnumerator) complist.GetEnumerator();
			if (comps != null)
			{
				IParcel parcel = (IParcel) this.CompList.GetByID(Info.Bind_Parcel);

				while (comps.MoveNext() )
				{
					IComponent comp = comps.Value as IComponent;

					if (comp != null)
					{
						if (comp is IAddress)
						{
							result += this.DeleteAddressLink(((IAddress) comp).AddressKey);
							if (result.IsSuccess)
							{
								bRefresh = true;
							}
						}
					}
				}
				if (bRefresh)
				{
					parcel.AddressParcelLinks.Load();
					this.RefreshAddressGrid();
				}
			}
			return result;
		}
	}
}
