/*
 * Declares a user control whose grid and three grid columns are protected fields that the markup
 * fills in by name, and whose load handler does nothing.
 */
namespace ParcelApplet 
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using Welririx.UI.Web.Controls;
	using Welririx.Core;

	//-------------------------------------------------------------------------
	public class CreateParcelImperviousArea : System.Web.UI.UserControl
	{
		/// <summary>
		/// Bound by name to controls in the markup.
		/// </summary>
		protected Grid gdParcelImperviousArea;

		protected GridColumn gcImperviousAreaKey;
		
		protected GridColumn gcEfeectiveDate;

		protected GridColumn gcValue;

		//-------------------------------------------------------------------------
		protected void Page_Load(object sender, EventArgs e)
		{
		
		}
	}
}
