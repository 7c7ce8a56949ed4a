using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;

namespace ParcelApplet
{
	/// <summary>
	///		User control showing the address links of a parcel.
	/// </summary>
	public class ParcelAddressLinks : System.Web.UI.UserControl
	{
		#region Controls
		/// <summary>
		/// Field name must match the grid ID declared in the markup.
		/// </summary>
		protected Welririx.UI.Web.Controls.Grid                   gridAddressLinks;
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Handlers are wired before base.OnInit runs so they are in place for later events.
		/// </summary>
		protected override void OnInit (EventArgs e)
		{
			//Set up the control event handling.
			InitializeComponent ();
			base.OnInit (e);
		}

		private void InitializeComponent()
		{		
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
