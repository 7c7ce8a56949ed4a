/*
 * Code-behind for the parcel viewer page: declares its controls and attaches an empty Page_Load
 * handler during OnInit.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Welririx.UI.Web.Controls;
using Welririx.Core;
using PropLib = Welririx.Property;

namespace Welririx.Property {
	public class ParcelViewerPage : InfoViewerPage {
		protected NavigationBar NavigationBar1;
		protected EditBox ebParcelID;
		protected EditBox ebExpireDate;
		protected EditBox ebVersion;
		protected TabPane tpnParcelInfo;
		protected Welririx.UI.Web.Controls.CheckBox CheckBox1;
		protected MapDrawer MapDrawer1;

		private void Page_Load(object sender, System.EventArgs e) {
		}
		override protected void OnInit(EventArgs e) {
			// Runs before base.OnInit so the Load handler is attached before the base page's own
			// initialization.
			InitializeComponent();
			base.OnInit(e);
		}
		private void InitializeComponent() {
			this.Load += new EventHandler(this.Page_Load);
		}
	}
}
