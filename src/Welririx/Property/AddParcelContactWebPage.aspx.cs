namespace Welririx.Property
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Welririx.Common;
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.UI.Web.Controls;


	/// <summary>
	///		Summary description for AddParcelContactWebPage.
	/// </summary>
	public class AddParcelContactWebPage : Welririx.UI.Web.Controls.InfoViewerPage
	{
		protected Welririx.UI.Web.Controls.EditBox ebContactName;
		protected Welririx.UI.Web.Controls.CheckBox cbIsPrimaryOwner;
		protected Welririx.UI.Web.Controls.EditBox ebPercentOwned;
		protected Welririx.UI.Web.Controls.EditBox Editbox1;
		protected Welririx.UI.Web.Controls.EditBox ebOwnFromDate;
		protected Welririx.UI.Web.Controls.EditBox ebOwnToDate;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

		//-------------------------------------------------------------------------
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		//-------------------------------------------------------------------------
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler is attached before
			// initialisation proceeds; reversing the order can leave Page_Load unwired.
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
	}
}
