/*
 * Sets up bulk update of parcels on top of BulkUpdateApplet. It supplies the component type,
 * window size and view page, loads ten tab controls, and registers the detail components the tabs
 * bind to in CompList. Address work goes through an address popup: the chosen address is loaded
 * into either the "ParcelAddress" (add) or the "SearchAddress" (replace) component, and its text
 * is shown in txtAddAddress or txtReplaceAddress. Update fills in address binds when the caller
 * provides almost none. The parcel hierarchy popups write a selected parcel's ParcelID into one of
 * four edit boxes.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Property
{
    public class ParcelBulkUpdateApplet : BulkUpdateApplet
    {
        protected override string CompListID
        {
            get { return "Parcel"; }
        }

        protected override Type ComponentType
        {
            get { return typeof(IParcel); }
        }

        protected override int Height
        {
            get { return 750; }
        }

        protected override string Title
        {
            get { return LoadLocalString("Title"); }
        }

        protected override string ViewPage
        {
            get { return PagePath + "/ParcelBulkUpdate.aspx"; }
        }

        protected override int Width
        {
            get { return 810; }
        }

        /// <summary>
        /// Every tab is loaded even if an earlier one fails, because the results are accumulated
        /// with += rather than returned early. The combined result is returned only after all
        /// components have been registered.
        /// </summary>
        protected override Result InitializeForm()
        {
            Result r = Result.Success;
            r += LoadTab("ParcelBulkUpdate_Info.ascx", "tpgInfo");
            r += LoadTab("ParcelBulkUpdate_Districts.ascx", "tpgParcelDistricts");
            r += LoadTab("ParcelBulkUpdate_Address.ascx", "tpgAddress");
            r += LoadTab("ParcelBulkUpdate_Easements.ascx", "tpgParcelEasements");
            r += LoadTab("ParcelBulkUpdate_Landuse.ascx", "tpgParcelLanduse");
            r += LoadTab("ParcelBulkUpdate_Area.ascx", "tpgParcelArea");
            r += LoadTab("ParcelBulkUpdate_Lien.ascx", "tpgParcelLien");
            r += LoadTab("ParcelBulkUpdate_Hierarchy.ascx", "tpgHierarchy");
            r += LoadTab("ParcelBulkUpdate_Notices.ascx", "tpgParcelNotices");
            r += LoadTab("ParcelBulkUpdate_Zoning.ascx", "tpgParcelZoning");

            // Most detail kinds get a pair of components: the plain ID holds the values to add or
            // apply, and the "Search" ID holds the values used to match existing rows. Hierarchy
            // instead gets a parent component and a "_child" component, and has no Search entry.
            CompList.Add("ParcelDistrict", ServerApplication.NewComponent<IParcelDistrict>());
            CompList.Add("ParcelZone", ServerApplication.NewComponent<IParcelZone>());
            CompList.Add("ParcelNotices", ServerApplication.NewComponent<IParcelNotice>());
            CompList.Add("ParcelLanduse", ServerApplication.NewComponent<IParcelLandUse>());
            CompList.Add("ParcelEasements", ServerApplication.NewComponent<IParcelEasement>());
            CompList.Add("ParcelAddress", ServerApplication.NewComponent<IAddressParcelLink>());
            CompList.Add("ParcelHierarchy", ServerApplication.NewComponent<IParcelHierarchy>());
            CompList.Add("ParcelHierarchy_child", ServerApplication.NewComponent<IParcelHierarchy>());
            CompList.Add("ParcelLien", ServerApplication.NewComponent<IParcelLien>());
            CompList.Add("ParcelImpervious", ServerApplication.NewComponent<IParcelImperviousArea>());
            CompList.Add("SearchParcelDistrict", ServerApplication.NewComponent<IParcelDistrict>());
            CompList.Add("SearchParcelZone", ServerApplication.NewComponent<IParcelZone>());
            CompList.Add("SearchParcelNotices", ServerApplication.NewComponent<IParcelNotice>());
            CompList.Add("SearchParcelLanduse", ServerApplication.NewComponent<IParcelLandUse>());
            CompList.Add("SearchParcelEasements", ServerApplication.NewComponent<IParcelEasement>());
            CompList.Add("SearchAddress", ServerApplication.NewComponent<IAddressParcelLink>());
            CompList.Add("SearchParcelLien", ServerApplication.NewComponent<IParcelLien>());
            CompList.Add("SearchParcelImpervious", ServerApplication.NewComponent<IParcelImperviousArea>());
            return r;
        }

        /// <summary>
        /// Only a change to the "AddressAction" control does anything here: it redraws both address
        /// text boxes for the newly chosen action.
        /// </summary>
        protected override void AfterChangeAction(string searchID, BulkUpdateAction action)
        {
            switch (searchID)
            {
                case "AddressAction":
                    SetAddressText(action);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Picks the add or search address component from the control that raised the event, then
        /// asks its address for search parameters. If any address parameters come back, they are
        /// passed to the popup so it opens already filtered; otherwise only the popup URL is sent.
        /// OnAddrPopupClose receives the selection.
        /// </summary>
        public Result OnClickPopupAddress()
        {
            Result r = Result.Success;
            string id = GetAddressCompID();
            IAddressParcelLink aLink = (IAddressParcelLink)CompList.GetByID(id);
            DBOperativeCollection primaryKeyCollection = new DBOperativeCollection();
            DBOperativeCollection addrCollection = new DBOperativeCollection();
            DBOperativeCollection orCollection = new DBOperativeCollection();
            // This assignment replaces the initial Success, so r reflects the parameter lookup
            // before the popup result is added to it.
            r = aLink.Address.GetSearchParams("Property", "Address", primaryKeyCollection, addrCollection, orCollection, false, false);
            if (addrCollection.Count > 0)
            {
                r += CallChildApplet("Welririx.Property.AddressCustomPopup", new EventDelegate(OnAddrPopupClose), new object[] { true, true, GetAddrPopupURL(), addrCollection });
            }
            else
            {
                r += CallChildApplet("Welririx.Property.AddressCustomPopup", new EventDelegate(OnAddrPopupClose), new object[] { true, true, GetAddrPopupURL() });
            }
            return r;
        }

        /// <summary>
        /// A single GridState argument with a selected row means a row was picked; any other
        /// shape is treated as a cancel and leaves the address unchanged.
        /// </summary>
        public Result OnAddrPopupClose(params object[] target)
        {
            Result r = Result.Success;
            if (target != null && target.Length == 1 && target[0] is GridState && ((GridState)target[0]).SelectedKey != null)
            {
                // Uses the same source-control rule as OnClickPopupAddress to decide which address
                // component receives the selection.
                string compID = GetAddressCompID();
                GridState gs = target[0] as GridState;
                IAddressParcelLink aLink = (IAddressParcelLink)CompList.GetByID(compID);
                // SelectedKey is unboxed directly to int, so the grid key must be a boxed int or
                // an InvalidCastException is thrown.
                aLink.Address.AddressKey = (int)gs.SelectedKey;
                r = aLink.Address.LoadByKey();
                // A literal "null" means no action has been picked yet, and it is treated as Add.
                // Any other text must match a BulkUpdateAction member name, or Enum.Parse throws
                // an ArgumentException.
                string act = GetControlValContaining<string>("AddressAction");
                if (act == "null")
                {
                    act = "Add";
                }
                BulkUpdateAction action = (BulkUpdateAction)Enum.Parse(typeof(BulkUpdateAction), act);
                SetAddressText(action);
            }
            return r;
        }

        /// <summary>
        /// When the add/update address control is disabled, both address components go back to
        /// their defaults and both text boxes are cleared. This stops a previously chosen address
        /// from being applied.
        /// </summary>
        protected override void AfterDisableControl(string controlID)
        {
            if (controlID == "AddressAddUpdate")
            {
                IAddressParcelLink searchLink = (IAddressParcelLink)CompList.GetByID("SearchAddress");
                IAddressParcelLink addAddress = (IAddressParcelLink)CompList.GetByID("ParcelAddress");
                searchLink.SetDefaultValues();
                addAddress.SetDefaultValues();
                SetControlValueContaining("txtReplaceAddress", "");
                SetControlValueContaining("txtAddAddress", "");
            }
        }

        /// <summary>
        /// When the original component is an address link and the caller supplies fewer than two
        /// binds and fewer than two criteria, the binds and criteria are rebuilt from the search
        /// address. For example, 1 bind and 0 criteria triggers the rebuild, but 2 binds does not.
        /// New collections are created, so the caller's own collections are never modified. For
        /// Add, every public property of the address becomes a bind. For other actions, street-name
        /// binds and criteria prefixed with "Address." are used.
        /// </summary>
        public override Result Update(Welririx.Core.Business.IComponent original, System.Collections.IEnumerable list, string parentBind, ICollection<string> applicableBinds, IDictionary<string, string> criteria, BulkUpdateAction action, string parentOnChild, IList<BulkUpdateError> errors, ref int itemUpdated)
        {
            Result rs = Result.Success;
            if (original is IAddressParcelLink && applicableBinds.Count < 2 && criteria.Count < 2)
            {
                //If neither search result nor input has any bindable value, use address as default for component bind.
                IAddressParcelLink searchLink = (IAddressParcelLink)CompList.GetByID("SearchAddress");
                applicableBinds = new List<string>();
                criteria = new Dictionary<string, string>();
                if (action == BulkUpdateAction.Add)
                {
                    GetAddressupdateInfo(searchLink.Address, applicableBinds);
                }
                else
                {
                    rs = searchLink.Address.GetStnameBulkUpdateCriteria(applicableBinds, criteria, "Address.");
                }
            }
            if (rs.IsSuccess)
            {
                // The base update runs only if building the address criteria succeeded; on failure
                // itemUpdated is left untouched. parentOnChild is always replaced with an empty
                // string here.
                rs += base.Update(original, list, parentBind, applicableBinds, criteria, action, string.Empty, errors, ref itemUpdated);
            }
            return rs;
        }

        /// <summary>
        /// A source ID that contains "txtReplaceAddress", such as "x_txtReplaceAddress_btn",
        /// selects "SearchAddress". Any other source selects "ParcelAddress".
        /// </summary>
        private string GetAddressCompID()
        {
            string id = "ParcelAddress";
            if (VContext.SourceID.Contains("txtReplaceAddress"))
            {
                id = "SearchAddress";
            }
            return id;
        }

        /// <summary>
        /// Each call reloads both addresses from their keys. The replace box is refreshed only for
        /// Replace; the add box is refreshed for every action. Failures are collected across all
        /// steps and thrown together as one ResultException at the end.
        /// </summary>
        private void SetAddressText(BulkUpdateAction action)
        {
            Result rs = Result.Success;
            if (action == BulkUpdateAction.Replace)
            {
                IAddressParcelLink searchLink = (IAddressParcelLink)CompList.GetByID("SearchAddress");
                rs += searchLink.Address.LoadByKey();
                rs += SetControlValueContaining("txtReplaceAddress", GetAddressText(searchLink.Address, action));
            }
            IAddressParcelLink addLink = (IAddressParcelLink)CompList.GetByID("ParcelAddress");
            rs += addLink.Address.LoadByKey();
            rs += SetControlValueContaining("txtAddAddress", GetAddressText(addLink.Address, action));
            if (rs.HasFailed)
            {
                throw new ResultException(rs);
            }
        }

        /// <summary>
        /// Reflects on the runtime type of the address, so public properties declared only on the
        /// concrete class are included too. Each name is appended as "Address.&lt;Name&gt;" without
        /// checking for duplicates.
        /// </summary>
        private void GetAddressupdateInfo(Welririx.Property.IAddress address, ICollection<string> applicableBinds)
        {
            PropertyInfo[] propInfo = address.GetType().GetProperties();
            foreach (PropertyInfo pinfo in propInfo)
            {
                applicableBinds.Add("Address." + pinfo.Name);
            }
        }

        /// <summary>
        /// For Add, the address's own string form is shown. For any other action, only the
        /// street-name bindings are copied onto a new AddressStreetName component, and that
        /// component's ToString is shown instead. The bindings here have no "Address." prefix,
        /// unlike in Update, because they are copied straight onto the component.
        /// </summary>
        private string GetAddressText(Welririx.Property.IAddress addr, BulkUpdateAction action)
        {
            string address = string.Empty;
            if (action == BulkUpdateAction.Add)
            {
                address = addr.StringRepresentation;
            }
            else
            {
                IDictionary<string, string> criteria = new Dictionary<string, string>();
                IList<string> bindings = new List<string>();
                Result r = addr.GetStnameBulkUpdateCriteria(bindings, criteria, "");
                if (r.HasFailed)
                {
                    throw new ResultException(r);
                }
                Welririx.Core.Business.IComponent c = NewComponent("Welririx.Property.AddressStreetName");
                BulkUpdateService.CopyChanges(addr, new Welririx.Core.Business.IComponent[] { c }, bindings);
                address = c.ToString();
            }
            return address;
        }

        /// <summary>
        /// Swaps the parcel applet folder in PagePath for the address applet folder and appends a
        /// popup control chosen by the configured culture. For example, ".../Property/ParcelApplet"
        /// under en-GB gives ".../Property/AddressApplet/AddrGBPopupOnly.ascx". If PagePath lacks
        /// that folder, it is left as is. Cultures other than the six listed throw
        /// NotSupportedException.
        /// </summary>
        private string GetAddrPopupURL()
        {
            string args;
            args = PagePath.Replace("/Property/ParcelApplet", "/Property/AddressApplet");
            switch (ServerApplication.SysConfig.Culture.Name)
            {
                case "en-US":
                    args += "/AddrUSPopupOnly.ascx";
                    break;

                case "en-AU":
                    args += "/AddrAUPopupOnly.ascx";
                    break;

                case "en-CA":
                    args += "/AddrCAPopupOnly.ascx";
                    break;

                case "en-GB":
                    args += "/AddrGBPopupOnly.ascx";
                    break;

                case "en-NZ":
                    args += "/AddrNZPopupOnly.ascx";
                    break;

                case "en-JP":
                    args += "/AddrJPPopupOnly.ascx";
                    break;

                default:
                    {
                        throw new NotSupportedException("Current locale not supported");
                    }
            }
            return args;
        }

        /// <summary>
        /// Maps the control that asked for the popup to the callback that fills the matching edit
        /// box. The parcel search popup is given the parcel component name and the
        /// "Parcel.ParcelID" field. Unknown control names throw NotImplementedException.
        /// </summary>
        public Result ParcelPopup(string ctrl)
        {
            EventDelegate evt;
            switch (ctrl)
            {
                case "ParentSearch":
                    evt = new EventDelegate(SetParentReplace);
                    break;

                case "ParentAddUpdate":
                    evt = new EventDelegate(SetParentAdd);
                    break;

                case "ChildSearch":
                    evt = new EventDelegate(SetChildReplace);
                    break;

                case "ChildAddUpdate":
                    evt = new EventDelegate(SetChildAdd);
                    break;

                default:
                    throw new NotImplementedException("Popup not implemented for " + ctrl);
            }
            return CallChildApplet("Welririx.CDR.ParcelSearchPopupApplet", evt, new object[] { true, true, "Welririx.Property.Parcel", "Parcel.ParcelID" });
        }

        /// <summary>
        /// The "Search" callbacks write to EditBox5 and the "AddUpdate" callbacks write to
        /// EditBox1. Parent boxes use the "hierarchy_" prefix and child boxes use
        /// "Hierarchy_child__".
        /// </summary>
        public Result SetParentReplace(params object[] target)
        {
            return SetParcelKey("hierarchy_EditBox5", target);
        }

        public Result SetParentAdd(params object[] target)
        {
            return SetParcelKey("hierarchy_EditBox1", target);
        }

        public Result SetChildReplace(params object[] target)
        {
            return SetParcelKey("Hierarchy_child__EditBox5", target);
        }

        public Result SetChildAdd(params object[] target)
        {
            return SetParcelKey("Hierarchy_child__EditBox1", target);
        }

        /// <summary>
        /// A null target, or a first element that is not a GridState, returns Success and leaves
        /// the box unchanged. Otherwise the selected key (a boxed int) is loaded as a parcel. Only
        /// if the load succeeds is its ParcelID written to the decorated control; on failure the
        /// load result is returned.
        /// </summary>
        private Result SetParcelKey(string ctrl, params object[] target)
        {
            Result r = Result.Success;
            if (target != null)
            {
                GridState gs = target[0] as GridState;
                if (gs != null)
                {
                    IParcel parcel = ServerApplication.NewComponent<IParcel>();
                    parcel.ParcelKey = (int)gs.SelectedKey;
                    r += parcel.Load();
                    if (r.IsSuccess)
                    {
                        r = SetControlValue(GetDecoratedName(ctrl), parcel.ParcelID);
                    }
                }
            }
            return r;
        }

        /// <summary>
        /// Looks up the tab page by its control ID and loads the named control from the applet's
        /// page folder into it. For example, "tpgInfo" receives PagePath +
        /// "/ParcelBulkUpdate_Info.ascx".
        /// </summary>
        private Result LoadTab(string name, string id)
        {
            TabPage tab = (TabPage)FindControl(id);
            return tab.LoadContent(PagePath + "/" + name);
        }
    }
}
