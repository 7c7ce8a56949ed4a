/*
 * Declares the check box and edit boxes of the default parcel search panel, which the search
 * applet loads for every culture other than en-us; it adds no logic beyond hooking an empty
 * Page_Load during Init.
 */
using System;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
	/// <summary>
	/// This is the User Control for the Parcel Search popup page
	/// </summary>
	public abstract class ParcelBrowserSearchPanel : System.Web.UI.UserControl
	{
		#region Controls
		/// <summary>
		/// The search applet reads cbExpired by ID; leaving it unchecked restricts results to
		/// parcels not yet expired.
		/// </summary>
		protected Welririx.UI.Web.Controls.CheckBox	cbExpired;
		protected Welririx.UI.Web.Controls.EditBox	ebParcelName;
		protected Welririx.UI.Web.Controls.EditBox	ebParcelType;
		protected Welririx.UI.Web.Controls.EditBox	ebParcelStatus;
		protected Welririx.UI.Web.Controls.EditBox	ebArea;
		protected Welririx.UI.Web.Controls.EditBox	ebSubdivision;
		protected Welririx.UI.Web.Controls.EditBox	ebSection;
		protected Welririx.UI.Web.Controls.EditBox	ebCounty;
		protected Welririx.UI.Web.Controls.EditBox	ebLot;
		protected Welririx.UI.Web.Controls.EditBox	ebBlock;
		protected Welririx.UI.Web.Controls.EditBox	ebParcelID;
		#endregion
		
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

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
