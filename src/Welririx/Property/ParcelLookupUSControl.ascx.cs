namespace Welririx.Property
{
	using System;
	using System.ComponentModel;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using Welririx.UI.Web.Controls;
	using Welririx.Core;
	
	/**
	 *	Default control sizes are used in this UserControl as described below:
	 *	
	 *	This UserControl is coded for the following inline control sizes:
	 *	
	 *	  Grid for search results:  Width="100%" Height="132px"
	 *	  EditBoxes:  Width="100%"  Height="24px"
	 *	  Other inline controls:  Use default sizes. (Checkbox, DropDownList)
	 *	
	 *	Please do not hard code other settings (such as Font size, and Grid RowHeight)
	 *	since this will hamper user preferences for viewing.
	*/
	//-------------------------------------------------------------------------
	public abstract class ParcelLookupUSControl : System.Web.UI.UserControl
	{
		/// <summary>
		/// Fields bound by name to controls declared in the markup; renaming one breaks the
		/// binding.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid gridParcel;
		protected Welririx.UI.Web.Controls.EditBox ebParcelID;
		protected Welririx.UI.Web.Controls.EditBox ebParcelName;
		protected Welririx.UI.Web.Controls.CheckBox cbExpired;
		protected Welririx.UI.Web.Controls.EditBox ebParcelType;
		protected Welririx.UI.Web.Controls.EditBox ebParcelStatus;
		protected Welririx.UI.Web.Controls.EditBox ebArea;
		protected Welririx.UI.Web.Controls.EditBox ebSubdivision;
		protected Welririx.UI.Web.Controls.EditBox ebDistrict;
		protected Welririx.UI.Web.Controls.EditBox ebSection;
		protected Welririx.UI.Web.Controls.EditBox ebCounty;
		protected Welririx.UI.Web.Controls.EditBox ebLot;
		protected Welririx.UI.Web.Controls.EditBox ebBlock;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.MapDrawer MapDrawer1;
		protected Welririx.UI.Web.Controls.NavigationBar NavigationBar1;

		//-------------------------------------------------------------------------
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		//-------------------------------------------------------------------------
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The Load handler is attached before base.OnInit, as the designer pattern expects.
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
