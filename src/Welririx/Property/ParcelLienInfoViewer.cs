/*
 * Pairs a lien viewer page, whose fields bind to read-only edit boxes grouped into general info,
 * resolution and comments, with an applet that drives it. InitView stores the lien key in state
 * and opens the page window. InitialLoad later reads that key back, loads the lien component and
 * then sets which resolution fields are enabled and required. Next and Previous re-apply those
 * field rules after the base class moves. SetDefaultValues must register the lien component under
 * "ParcelLien" first, because InitialLoad, SetResolutionEditing and OnClickSaveResolution all
 * fetch it from CompList by that ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Resources;

namespace Welririx.Property
{
	/// <summary>
	/// Holds the controls declared in the page markup; the load handler does nothing.
	/// </summary>
	public class ParcelLienInfoViewer : Welririx.UI.Web.Controls.InfoViewerPage
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected Welririx.UI.Web.Controls.NavigationBar nbLienInfoViewer;
		protected Welririx.UI.Web.Controls.Button btnPrevious;
		protected Welririx.UI.Web.Controls.Button btnNext;
		protected Welririx.UI.Web.Controls.Button btnEdit;
		protected Welririx.UI.Web.Controls.Button btnPrint;
		protected Welririx.UI.Web.Controls.Button btnSpacer;
		protected Welririx.UI.Web.Controls.Button btnClose;
		protected Welririx.UI.Web.Controls.GroupArea gaGeneralInfo;
		protected Welririx.UI.Web.Controls.EditBox ebParcel;
		protected Welririx.UI.Web.Controls.EditBox ebFilingNo;
		protected Welririx.UI.Web.Controls.EditBox ebFilingType;
		protected Welririx.UI.Web.Controls.EditBox ebFilingStatus;
		protected Welririx.UI.Web.Controls.EditBox ebFilingLocation;
		protected Welririx.UI.Web.Controls.EditBox ebFiledBy;
		protected Welririx.UI.Web.Controls.EditBox ebFiledByFullName;
		protected Welririx.UI.Web.Controls.EditBox ebFiledDate;
		protected Welririx.UI.Web.Controls.EditBox ebLienAmount;
		protected Welririx.UI.Web.Controls.EditBox ebGrantee;
		protected Welririx.UI.Web.Controls.EditBox ebGrantor;
		protected Welririx.UI.Web.Controls.EditBox ebUpdatedOn;
		protected Welririx.UI.Web.Controls.EditBox ebHoldNo;
		protected Welririx.UI.Web.Controls.EditBox ebServiceAuthBy;
		protected Welririx.UI.Web.Controls.GroupArea gaResolution;
		protected Welririx.UI.Web.Controls.EditBox ebResolution;
		protected Welririx.UI.Web.Controls.EditBox ebResolvedBy;
		protected Welririx.UI.Web.Controls.EditBox ebResolveDate;
		protected Welririx.UI.Web.Controls.GroupArea gaComments;
		protected Welririx.UI.Web.Controls.EditBox ebComments;

		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
	public class ParcelLienInfoViewerApplet : Welririx.UI.Web.InfoViewerApplet
	{
		#region constants
		/// <summary>
		/// Codes passed to Result constructors in this class to say which failure occurred.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long FAILEDOperation			= 0;
			public const long NULLComponent				= 1;
			public const long NOTFOUNDControl			= 2;
			public const long FAILEDLoad				= 3;
			public const long UNABLETOREADResourceFile	= 4;
		}
		/// <summary>
		/// Joined to PagePath by PageUrl to form the window address.
		/// </summary>
		private const string	m_PAGE				= @"ParcelLienInfoViewer.aspx";	
		/// <summary>
		/// ID under which the lien component is stored in CompList and which InitInfoViewer is
		/// given.
		/// </summary>
		private const string	m_LIEN				= @"ParcelLien";
		/// <summary>
		/// Moniker handed to NewComponent to create the lien component.
		/// </summary>
		private const string	m_LIENMoniker		= @"Welririx.Property.ParcelLien";

		/// <summary>
		/// Window height and width passed to OpenWindow by InitView.
		/// </summary>
		private const int		m_HEIGHT			= 834;
		private const int		m_WIDTH             = 685;

		/// <summary>
		/// Client control IDs targeted by the attribute commands in SetResolutionEditing.
		/// </summary>
		private const string    m_EditBoxResolution	= @"ebResolution"; 
		private const string    m_EditBoxResolvedBy	= @"ebResolvedBy";
		private const string    m_EditBoxResolveDate= @"ebResolveDate";
		private const string	m_ButtonSave		= @"btnSave";

		#endregion

		
		/// <summary>
		/// Constructor
		/// </summary>
		public ParcelLienInfoViewerApplet()
		{
		}
		#region Url
		protected override string PageUrl
		{
			get
			{
				// For a PagePath of "/Property" this yields "/Property/ParcelLienInfoViewer.aspx".
				return this.PagePath +  @"/" + m_PAGE;
			}
		}
		#endregion
		#region Set Data
		protected override Result SetDefaultValues()
		{
			Result rReturn		= Welririx.Core.Result.Success;
			rReturn		   += base.SetDefaultValues();

			// If the created component is not an IParcelLien, nothing is registered and success is
			// still returned; InitialLoad then reports NULLComponent.
			IParcelLien ipl = NewComponent(m_LIENMoniker, base.CurrentUser) as IParcelLien;
			if (ipl != null)
			{
				CompList.Add(ipl, m_LIEN);
			}
			return	rReturn;
    	}
		#endregion
		#region State Values
		/// <summary>
		/// InitView stores the lien key under this name, InitialLoad reads it back and
		/// CleanUpStateSettings clears it.
		/// </summary>
		private const string m_STATE_LienKey = @"LienKey";
		#endregion

		protected override void CleanUpStateSettings()
		{
			// The applet's own key is cleared before the base cleanup runs.
			ClearStateValue(m_STATE_LienKey);

			base.CleanUpStateSettings ();
		}


		#region InitView methods
		/// <summary>
		/// Performs actions needed to set up the bizness/viewer.
		/// This allows the viewer to be called from in code.
		/// </summary>
		/// <param name="p_objLienKey">The Key value of the LienKey</param>
		/// <returns>Success if all is well.</returns>
		public Result InitView(object p_objLienKey, string zoomColumn)
		{
			Result rReturn = InitView(p_objLienKey);
			
			// The zoom column is saved whatever the result of the inner InitView.
			SaveStateValue("LastZoomColumn", zoomColumn);
			return rReturn;
		}
		/// <summary>
		/// Performs actions needed to set up the bizness/viewer.
		/// This allows the viewer to be called from in code.
		/// </summary>
		/// <param name="p_objLienKey">The Key value of the LienKey</param>
		/// <returns>Success if all is well.</returns>
		public override Result InitView(object p_objLienKey)
		{
			Result rReturn = Welririx.Core.Result.Success;
			// The key is stored and the window opened only when InitInfoViewer succeeds, so a
			// failed init opens no window.
			rReturn += InitInfoViewer(p_objLienKey, m_LIEN);

			if (rReturn.IsSuccess)
			{
				SaveStateValue(m_STATE_LienKey, p_objLienKey);
				rReturn += OpenWindow(PageUrl, m_WIDTH, m_HEIGHT);
			}
			return rReturn;
		}
		#endregion
		#region Component Events

		protected override Result InitialLoad()
		{
			Result rReturn = Welririx.Core.Result.Success;
			rReturn += base.InitialLoad ();

			if (rReturn.IsSuccess)
			{
				IParcelLien ipl = CompList.GetByID(m_LIEN) as IParcelLien;
				if (ipl != null)
				{
					// The stored key goes through its string form to an int; a saved "1042"
					// becomes 1042.
					int iLienKey = Converter.CastToInt(GetStateValue(m_STATE_LienKey).ToString());
			
					ipl.LienKey	      = iLienKey;
					// Field rules are applied only after a successful load, since they read the
					// loaded lien's resolution data.
					rReturn += ipl.LoadByKey();

					if (rReturn.IsSuccess)
					{
						rReturn += SetResolutionEditing();
					}
				}
				else
				{
					// Reached when SetDefaultValues registered no lien component.
					rReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Parcel Lien object found in InitialLoad().");
				}
			}

			return rReturn;
		}		
		#endregion

		/// <summary>
		/// Maps the loaded lien to field states: no code and not resolved disables the three boxes,
		/// makes them optional and passes true to the save button's disabled flag; code and
		/// resolved enables them, makes all required and passes false; no code but resolved enables
		/// them, requires resolved by and date but not the resolution. A code without a resolver or
		/// date matches no branch, so no commands are sent.
		/// </summary>
		private Result SetResolutionEditing()
		{
			Result rReturn = Welririx.Core.Result.Success;
			IParcelLien ipl = CompList.GetByID(m_LIEN) as IParcelLien;			

			// get ResolutionCode from parcel lien

			string sResolutionCode = ipl.Resolution.Code.Trim();
			bool bResoveDate = false;

			//		get Resolved by

			string sResolvedBy       = ipl.ResolvedBy.EmployeeID.Trim();
						
			//		get Resolved date
			DateTime dtResolveDate   = ipl.ResolvedDateTime;

			// Resolved only when both parts are set: a trimmed employee ID "E12" with a real date
			// gives true; a blank ID or DateTime.MinValue gives false.
			if (sResolvedBy != "" && dtResolveDate != DateTime.MinValue)
				bResoveDate = true;
			else
				bResoveDate = false;

            // disable edit boxes and set as NOT required
			if (sResolutionCode == "" && bResoveDate == false)
			{		
		
				// Case with nothing resolved yet.
				rReturn += EnableDisableNavigationButton(m_ButtonSave, true);
								
				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolution,  "enabled", false));
				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolvedBy, "enabled", false));
				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolveDate, "enabled", false));

				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolution,  "Required", false));
				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolvedBy, "Required", false));
				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolveDate, "Required", false));
			}
			// enable edit boxes and set as Required
			else if (sResolutionCode != "" && bResoveDate == true)
			{
				// Case with the lien fully resolved.
				rReturn += EnableDisableNavigationButton(m_ButtonSave, false);

				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolution, "enabled", true));
				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolvedBy, "enabled", true));
				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolveDate, "enabled", true));
				
				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolution, "Required", true));
				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolvedBy, "Required", true));
				rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolveDate, "Required", true));
			}

			else if (sResolutionCode == "")
			{
				// Case with resolver and date but no resolution code.
				if (bResoveDate == true)
				{
					rReturn += EnableDisableNavigationButton(m_ButtonSave, false);

					rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolution,  "enabled", true));
					rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolvedBy, "enabled", true));
					rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolveDate, "enabled", true));
				
					rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolution, "Required", false));
					rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolvedBy, "Required", true));
					rReturn += Page.AddCommand(new CmdSetControlAttribute(m_EditBoxResolveDate, "Required", true));
				}
			}
			return rReturn;
		}
		#region Event handlers
		public override Result InfoNextButtonClicked(object p_oLienKey, bool p_bWindowClosed)
		{
			Result rReturn = Welririx.Core.Result.Success;
			rReturn += base.InfoNextButtonClicked (p_oLienKey, p_bWindowClosed);

			if (rReturn.IsSuccess)
			{
				// Re-applied after moving so the field states follow the record now shown.
				rReturn += SetResolutionEditing();
			}
		
			return rReturn;
		}
		public override Result InfoPreviousButtonClicked(object p_oLienKey, bool p_bWindowClosed)
		{
			Result rReturn = Welririx.Core.Result.Success;
			rReturn += base.InfoPreviousButtonClicked (p_oLienKey, p_bWindowClosed);

			if (rReturn.IsSuccess)
			{
				// Same re-application as for the Next button.
				rReturn += SetResolutionEditing();
			}
		
			return rReturn;
		}
		public Result OnClickSaveResolution()
		{
			Result rReturn		= Welririx.Core.Result.Success;
			
			IParcelLien ipl = CompList.GetByID(m_LIEN) as IParcelLien;

			if (ipl != null)
			{
				// Saves the component already in CompList; the page's field values are not read
				// here.
				rReturn += ipl.Update();
			}
			else
			{
				rReturn += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "NULL Parcel Lien object found in InitialLoad().");
			}
			return rReturn;
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// This function is used to call OpenMessageBox.
		/// </summary>
		/// <param name="p_sMessageID">the ID of the message used to open the messagebox</param>
		/// <returns></returns>
		private Result DisplayMessage(string p_sMessageID)
		{
			Result rReturn = Welririx.Core.Result.Success;

			string sMessageText = NullDefault.StringDefault;
			// The message text is looked up by ID; on failure no box opens and
			// UNABLETOREADResourceFile is reported instead.
			rReturn += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sMessageText, this, p_sMessageID);
			if (rReturn.IsSuccess)
			{
				string sTitleText = "Parcel Lien";

				// The title is fixed, not localized.
				rReturn += VisualApplet.OpenMessageBox(sTitleText, sMessageText, Page);
			}
			else
			{
				rReturn += new Result(this, ResultCodesApplet.UNABLETOREADResourceFile, ResultSeverity.Error, "Unable to read resource file in DisplayMessage().");

			}

			return rReturn;
		}

		/// <summary>
		/// This function disables a given button.
		/// </summary>
		/// <param name="strBtnName"></param>
		/// <returns></returns>
		private Result EnableDisableNavigationButton(string strBtnName, bool bDisable)
		{
			Result result = Welririx.Core.Result.Success;
			// The flag goes straight to CmdSetInternalButtonDisabled, so true disables the button
			// and false enables it.
			result += Page.AddCommand(new CmdSetInternalButtonDisabled(strBtnName, bDisable));
			return result;
		}
		#endregion
	
	}
}
