/*
 * A child applet that links one contact to a parcel in a modal window. SetDefaultValues registers
 * a new "ParcelContactLink" that holds new parcel and contact components, and the other methods
 * read and change that entry. InitView opens AddParcelContact.aspx. ContactPopupRule opens a
 * contact search whose selection OnContactPopupClose loads into the link. SaveParcelContactLink
 * closes the window and hands back the link only once a contact key greater than 1 is set.
 */
using Welririx.Core;
using Welririx.Core.Data;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.Property
{
  public class ParcelContactLinkApplet : ChildVisualApplet
  {    
    protected override string PageUrl
    {
      get { return PagePath + "/AddParcelContact.aspx"; }
    }

    /// <summary>
    /// The link and its empty parcel and contact are created only if the base default setup
    /// succeeds.
    /// </summary>
    protected override Result SetDefaultValues()
    {
      Result result = base.SetDefaultValues();
      if(result.IsSuccess)
      {
        IParcelContactLink component = (IParcelContactLink)NewComponent("Welririx.Property.ParcelContactLink");
        IParcel parcel = (IParcel)NewComponent("Welririx.Property.Parcel");
        Welririx.Resources.IContact contact = (Welririx.Resources.IContact)NewComponent("Welririx.Resources.Contact");
        component.ParcelKey = parcel;
        component.ContactKey = contact;
        CompList.Add(component, "ParcelContactLink");
      }
      return result; 
    }

    public override Result InitView()
    {
      Result resMain = Result.Success;

      string title = "";
      title = "Add Parcel Contact Information";
      // Opens a 500 by 356 modal with a fixed English title.
      resMain = OpenModalWindow(this.PageUrl, 500, 356, title);

      return resMain;
    }

    protected override void CleanUpStateSettings()
    {
      base.CleanUpStateSettings();
    }

    public Result CloseRule()
    {
      return CloseModalView();
    }

    /// <summary>
    /// The search is filtered by last name only when the link's contact already has a non-empty
    /// last name; otherwise the search opens with no filter.
    /// </summary>
    public Result ContactPopupRule()
    {
      DBOperativeCollection filter = new DBOperativeCollection();      
      IParcelContactLink link = (IParcelContactLink)CompList.GetByID("ParcelContactLink");      
      if (link.ContactKey.Identity.LastName != null && link.ContactKey.Identity.LastName.Length > 0)
      {
        filter.Add(new IDOperativeByCommonID("Resources", "Contact.Identity.LastName", ComparisonOperator.Equal, link.ContactKey.Identity.LastName));
      }
      Result res = OpenCustomSearchWindow(new EventDelegate(OnContactPopupClose), true, true, PagePath + "/ParcelContactPopup.ascx", filter);
      return res;
    }

    public Result SaveParcelContactLink()
    {
      Result res = Result.Success;
      IParcelContactLink link = (IParcelContactLink)CompList.GetByID("ParcelContactLink");
      // A contact key of 1 or less is treated as no contact chosen, and the window stays open.
      if (link.ContactKey.ContactKey <= 1)
      {
        res = OpenMessageBox("No Contact Selected.");
      }
      else
      {
        res = CloseModalView(true, link);
      }
      return res;
    }

    //Called when the popup Applet for ContactPerson closes
    public Result OnContactPopupClose(params object[] objects)
    {
      Result r = Result.Success;
      if (objects != null && objects.Length > 0 && objects[0] is GridState)
      {
        GridState gs = (GridState)objects[0];
        // Here the grid key is cast to a string and then parsed. Only keys that parse to a value
        // above 1 are loaded, which matches the threshold SaveParcelContactLink uses.
        string contactKey = (string)gs.SelectedKey;
        if (contactKey != null && contactKey.Length > 0)
        {
          int contactLinkKey = ParcelApplet_Util.ParseKey(contactKey);
          if (contactLinkKey > 1)
          {
            IParcelContactLink link = (IParcelContactLink)CompList.GetByID("ParcelContactLink");
            if (link != null)
            {
              link.ContactKey.ContactKey = contactLinkKey;
              r = link.ContactKey.LoadByKey();
            }
          }
        }
      }
      return r;
    }

    /// <summary>
    /// Wraps the ref-based LoadLocalString call so the localized text can be used as a return
    /// value.
    /// </summary>
    private string LocalString(string id, params string[] args)
    {
      string msg = "";
      LoadLocalString(ref msg, id, args);
      return msg;
    }
  }
}
