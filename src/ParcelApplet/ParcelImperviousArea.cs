/*
 * Declares a user control that exposes a grid and three grid columns to its markup; its load
 * handler is empty, so nothing in this class fills the grid or reacts to page load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace ParcelApplet
{
	public class ParcelImperviousArea : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.Grid gdParcelImperviousArea;
		protected Welririx.UI.Web.Controls.GridColumn gcImperviousAreaKey;
		protected Welririx.UI.Web.Controls.GridColumn gcEfeectiveDate;
		protected Welririx.UI.Web.Controls.GridColumn gcValue;
    
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
