#region Using
using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Property;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
#endregion

namespace Welririx.Property
{
	/// <summary>
	/// Describes an applet for Defining/Creating Parcel(s).
	/// </summary>
	/// <remarks>
	/// The applet can copy the information from an existing parcel.
	/// Copied information:
	/// <list type="bullet">
	/// <item>
	/// <description>Basic</description>
	/// </item>
	/// <item>
	/// <description>Legal</description>
	/// </item>
	/// <item>
	/// <description>Detail</description>
	/// </item>
	/// <item>
	/// <description>Addresses</description>
	/// </item>
	/// <item>
	/// <description>Contacts</description>
	/// </item>
	/// <item>
	/// <description>Districts</description>
	/// </item>
	/// <item>
	/// <description>Easements</description>
	/// </item>
	/// <item>
	/// <description>Land Uses</description>
	/// </item>
	/// <item>
	/// <description>Liens</description>
	/// </item>
	/// <item>
	/// <description>Notices</description>
	/// </item>
	/// <item>
	/// <description>Zones</description>
	/// </item>
	/// <item>
	/// <description>Attachments</description>
	/// </item>
	/// </list>
	/// 
	/// </remarks>
	public class DefineParcelsApplet : ParcelCreateInfoApplet
	{
		#region Parcel Information
		#region State
		/// <summary>
		/// Prefix that the framework adds to the checkbox control names; it is worked out from the
		/// first checkbox and kept in state between pages.
		/// </summary>
		private string _checkboxPrefix = string.Empty;
		/// <summary>
		/// "Single" is the starting option, and the checked flags stay empty until the first page
		/// is saved.
		/// </summary>
		private DefineParcelsInfo _info = new DefineParcelsInfo { option = "Single", @checked = new Dictionary<string, bool> { } };
		/// <summary>
		/// Order matters only for the first entry, which is used to work out the prefix; each name
		/// must match a checkbox ID on page one.
		/// </summary>
		private string[] checkboxes = new string[] { "addresses", "contacts", "districts", "easements", "landuse", "liens", "notices", "zoning", "area", "attachments", "detailFromParent", "basic", "legal", "detail" };
		/// <summary>
		/// Retrieves state settings for this applet.
		/// </summary>
		/// <returns>Success, if successful.</returns>
		protected override Result RetrieveStateSettings()
		{
			// State replaces the field defaults once it has been saved; until then they stay.
			_info = (DefineParcelsInfo)(GetStateValue("_info") ?? _info);
			_checkboxPrefix = (string)GetStateValue("_checkboxPrefix");
			return base.RetrieveStateSettings();
		}
		/// <summary>
		/// Saves state settings for this applet.
		/// </summary>
		protected override void SaveStateSettings()
		{
			SaveStateValue("_info", _info);
			SaveStateValue("_checkboxPrefix", _checkboxPrefix);
			base.SaveStateSettings();
		}
		/// <summary>
		/// Cleans up the state settings for this applet.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			ClearStateValue("_info");
			ClearStateValue("_checkboxPrefix");
			base.CleanUpStateSettings();
		}
		#endregion  		
		#region Methods
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			// Parcel chosen as the copy source; it stays unloaded until one is picked or typed in.
			CompList.Add("BasedOnParcel", NewComponent<IParcel>());
			return result;
		}

 
		#endregion  		

		#endregion

		#region State Properties

		protected override string PageUrl
		{
			get { return PagePath + "/DefineParcelsPageOne.aspx";}
		}


		#endregion

		public override Result InitView()
		{
			Result result = Result.Success;
			result = OpenModalWindow(PageUrl, 790, 586, LoadLocalString("Title"));
			return result;
		}
		protected override Result InitialLoad()
		{
			RestoreAllControls();
			return base.InitialLoad();
		}
		/// <summary>
		/// Switches to the "second page".
		/// </summary>
		/// <returns>Success, if successful.</returns>
		public Result NextPage()
		{
			Result result = Result.Success;
			bool success = SaveAllControls();
			if (success)
			{
				// Checkbox values must be saved first, because the copy reads the basic, legal and
				// detail flags from _info.
				success = CopyInfoFromBase();
				if (success)
				{
					result = SetViewPage(PagePath + "/DefineParcelsPageTwo.aspx");
				}
			}
			return result;
		}
		/// <summary>
		/// Switches back to the "first page".
		/// </summary>
		/// <returns>Success, if successful.</returns>
		public Result PreviousPage()
		{
			Result result = SetViewPage(PageUrl);
			return result;
		}

		public override Result DefaultFinishRule()
		{
			Result result = Result.Success;

			if (ValidatePageControls())
			{
				IParcel parcel = (IParcel)CompList.GetByID(BindId);
				_info.parcel = parcel;
				// The chosen options and the bound parcel go back to the caller as one object
				// under "info".
				result = SaveStateValueToParent("info", _info);
				result += CloseModalView(ParentDelegate, null);
			}
			return result;
		}
		public Result ShowParcelPopup()
		{
			return CallChildApplet("Welririx.CDR.ParcelSearchPopupApplet", new EventDelegate(SetParcelID));
		}
		/// <summary>
		/// Sets new parcel to be used as default if empty. Uses grid as input parameter..
		/// </summary>
		/// <param name="target">The grid delegate, as a parameter.</param>
		/// <returns>Success, if successful.</returns>
		public Result SetParcelID(params object[] target)
		{
			Result result = Result.Success;
			if (target != null && target.Length > 0 && target[0] is GridState && ((GridState)target[0]).SelectedKey != null)
			{
				GridState state = target[0] as GridState;
				IParcel parcel = CompList.GetById<IParcel>("BasedOnParcel");
				// Only a grid state with a selected row sets the key; a popup closed with no
				// selection leaves the source parcel as it is.
				parcel.ParcelKey = (int)state.SelectedKey;
				result = parcel.LoadByKey();
			}
			return result;
		}

		/// <summary>
		/// Switches between 'single' or 'multiple' options.
		/// </summary>
		/// <returns>Success, if successful.</returns>
		public Result ChangeAddOption()
		{
			Result result = Result.Success;
			// Only "Single" and "Multiple" are handled; any other value returns error -1 and
			// leaves the option unchanged.
			string selected = (string)GetControlValContaining("ddAdd");
			if (selected == "Single")
			{
				result = SwapView("uccAdd", PagePath + "/DefineParcels_Single.ascx");
				_info.option = selected;
		}
			else if (selected == "Multiple")
			{
				result = SwapView("uccAdd", PagePath + "/DefineParcels_Muliptle.ascx");
				_info.option = selected;
			}
			else
			{
				result = new Result(-1, ResultSeverity.Error, LoadLocalString("OptionNotSupported", selected));
			}
			result += Page.AddCommand(new CmdSetControlAttribute("ebParcelID", "Required", _info.option == "Single"));
			return result;
		}
		private bool CopyInfoFromBase()
		{
			bool success = true;
			string text;
			IParcel basedOn = CompList.GetById<IParcel>("BasedOnParcel");
			text = (string)GetControlValContaining("ebParcel");
			// A typed parcel ID is looked up only if no parcel was picked from the popup; a picked
			// parcel wins.
			if (!string.IsNullOrEmpty(text) && !basedOn.IsLoaded)
			{
				basedOn.ParcelID = text;
				Result result = basedOn.LoadByID();
				if (result.HasFailed)
				{
					// A failed lookup throws, while an unknown ID only keeps the wizard on page
					// one with a validation message.
					throw new ResultException(result);
				}
				else if (result.IsNoDataFound)
				{
					result = SetValidationMessage(GetDecoratedName("ebParcel"), "Is not a valid value for ParcelID");
					success = false;
					if (result.HasFailed)
					{
						throw new ResultException(result);
					}
				}
			}
			if (basedOn.IsLoaded)
			{
				IParcel parcel = (IParcel)CompList.GetByID(BindId);
				// The bound parcel is overwritten from the source each time the user moves
				// forward, so going back and then forward copies again.
				parcel.CopyBasicInformation(basedOn, _info.@checked["basic"], _info.@checked["legal"]);
				if (_info.@checked["detail"])
				{
					CopyAgencyInfoFromBase(parcel, basedOn);
				}
			}
			return success;
		}
		private void CopyAgencyInfoFromBase(IParcel parcel, IParcel basedOn)
		{
			AgencyPageExtensionColl extensions;
			// Detail fields come from agency page extensions set up for page two; each extension
			// copies one child moniker through its parent property.
			Result result = ServerApplication.GetPageExtensionCollection("Property", "DefineParcelsApplet", "DefineParcelsPageTwo.aspx", out extensions);
			if (result.IsSuccess && extensions != null)
			{
				foreach (AgencyPageExtension extension in extensions)
				{
					result = parcel.CopyBasicInformation(basedOn, false, false, true, extension.ChildMoniker, extension.ParentProperty);
					if (result.HasFailed)
					{
						throw new ResultException(result);
					}
				}
			}
		}
		private void SaveCheckboxesValues()
		{
			// The control's full name with the bare name removed leaves the prefix, e.g.
			// "ctl1_addresses" gives "ctl1_".
			_checkboxPrefix = GetDecoratedName(checkboxes[0]).Replace(checkboxes[0], "");
			bool chbVal;
			foreach (string name in checkboxes) 
			{
				chbVal = (bool)GetControlValue(_checkboxPrefix + name);
				_info.@checked[name] = chbVal;
			}
		}

		private bool SaveAllControls()
		{
			bool success = true;
			SaveCheckboxesValues();
			if (_info.option == "Multiple")
			{
				_info.prefix = GetControlValContaining<string>("ebPrefix");
				_info.suffixFrom = GetControlValContaining<int>("ebSuffixFrom");
				_info.suffixTo = GetControlValContaining<int>("ebSuffixTo");
				_info.width = GetControlValContaining<int>("ebWidth");
				_info.fill = GetControlValContaining<string>("ebFill");
				// A series needs the end above the start, so from 5 to 5 is refused; with 1 to 10
				// the series holds ten suffixes.
				if (_info.suffixTo <= _info.suffixFrom)
				{
					Result result = SetValidationMessage(GetDecoratedName("ebSuffixTo"), "Too small");
					success = false;
					if (result.HasFailed)
					{
						throw new ResultException(result);
					}
				}
			}
			return success;
		}
		private void RestoreAllControls()
		{
			DropDownBox ddAdd = FindControl("ddAdd") as DropDownBox;
			if (ddAdd != null)
			{
				ddAdd.SelectedValue = _info.option;
				Result result = ChangeAddOption();
				if (result.HasFailed)
				{
					throw new ResultException(result);
				}
				if (_info.option == "Multiple")
				{
					EditBox ebPrefix = FindControl("ebPrefix") as EditBox;
					ebPrefix.Value = _info.prefix;
					EditBox ebSuffixFrom = FindControl("ebSuffixFrom") as EditBox;
					ebSuffixFrom.Value = _info.suffixFrom;
					EditBox ebSuffixTo = FindControl("ebSuffixTo") as EditBox;
					ebSuffixTo.Value = _info.suffixTo;
					EditBox ebWidth = FindControl("ebWidth") as EditBox;
					ebWidth.Value = _info.width;
					EditBox ebFill = FindControl("ebFill") as EditBox;
					ebFill.Value = _info.fill;
				}
				RestoreCheckboxesValues();
				IParcel basedOn = CompList.GetById<IParcel>("BasedOnParcel");
				// Once a source parcel is loaded, the ID box is locked so the typed ID cannot
				// differ from the loaded one.
				if (basedOn.IsLoaded)
				{
					EditBox ebParcel = FindControl("ebParcel") as EditBox;
					ebParcel.Enabled = false;
				}
			}
		}
		private void RestoreCheckboxesValues()
		{
			Result result = Result.Success;
			CheckBox checkbox;
			foreach (string name in checkboxes)
			{
				// The controls are looked up by bare name, unlike when saving, which uses the
				// prefix.
				checkbox = FindControl(name) as CheckBox;
				if (checkbox == null || !_info.@checked.ContainsKey(name))
				{
					// The first missing control or flag ends the loop, so the checkboxes after it
					// are not restored either.
					break;
				}
				checkbox.Checked = _info.@checked[name];
			}
			if (result.HasFailed)
			{
				throw new ResultException(result);
			}
		}
	}
}
