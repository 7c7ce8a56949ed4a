using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
  /// <summary>
  /// Code behind for the contact search popup; the filter boxes and result grid are filled in by
  /// the ASP.NET page from controls with matching IDs.
  /// </summary>
  public abstract class ParcelContactPopup : System.Web.UI.UserControl
  {
    protected Welririx.UI.Web.Controls.EditBox lastName;
    protected Welririx.UI.Web.Controls.EditBox firstName;
    protected Welririx.UI.Web.Controls.EditBox city;
    protected Welririx.UI.Web.Controls.EditBox state;
    protected Welririx.UI.Web.Controls.EditBox zip;
    protected Welririx.UI.Web.Controls.EditBox dayPhone;
    protected Welririx.UI.Web.Controls.EditBox eveningPhone;
    protected Welririx.UI.Web.Controls.EditBox email;
    protected Welririx.UI.Web.Controls.SearchGridLayout SearchGridLayout1;
    protected Welririx.UI.Web.Controls.Grid ContactList;

    #region Web Form Designer generated code
    /// <summary>
    /// InitializeComponent must run before base.OnInit so the Load handler is attached in time.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP+ Windows Form Designer.
      //
      InitializeComponent();
      base.OnInit(e);
    }

    /// <summary>
    ///		Required method for Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion

    /// <summary>
    /// Searching and selection are run by the grid and the calling applet.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
    }
  }
}
