/*
 * Declares the parcel lookup form's controls for the markup: the result grid, criteria edit boxes,
 * an expired-parcels checkbox, a map drawer and a navigation bar. The lookup applet reads controls
 * by the IDs "gridParcel" and "cbExpired", so those IDs must keep matching the markup. The only
 * event wired is Load, whose handler does nothing.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Resources;

namespace Welririx.Property
{
	public abstract class ParcelLookupControl : System.Web.UI.UserControl
	{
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

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load handler is attached before
			// the Load event can fire.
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

		
	}
}
