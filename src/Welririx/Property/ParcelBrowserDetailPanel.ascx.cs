/*
 * Declares the edit boxes of the parcel browser's detail panel, the control the detail applet
 * names in its PageUrl; it adds no logic beyond hooking an empty Page_Load during initialization.
 * The class is abstract, so only the class ASP.NET builds from the markup is instantiated.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
	/// <summary>
	/// This is the User Control for the Parcel details popup page
	/// </summary>
	public abstract class ParcelBrowserDetailPanel : System.Web.UI.UserControl
	{
		#region Controls		
		/// <summary>
		/// ASP.NET binds each field to the markup control whose ID equals the field name, so
		/// renaming one needs the same change in the markup.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox	ebParcelName;
		protected Welririx.UI.Web.Controls.EditBox	ebParcelType;
		protected Welririx.UI.Web.Controls.EditBox	ebParcelStatus;
		protected Welririx.UI.Web.Controls.EditBox	ebArea;
		protected Welririx.UI.Web.Controls.EditBox	ebSubdivisionCode;
		protected Welririx.UI.Web.Controls.EditBox	ebSection;
		protected Welririx.UI.Web.Controls.EditBox	ebCounty;
		protected Welririx.UI.Web.Controls.EditBox	ebLot;
		protected Welririx.UI.Web.Controls.EditBox	ebBlock;
		protected Welririx.UI.Web.Controls.EditBox	ebTownship;
		protected Welririx.UI.Web.Controls.EditBox	ebMapNumber;
		protected Welririx.UI.Web.Controls.EditBox	ebRange;
		protected Welririx.UI.Web.Controls.EditBox	ebAtlasPage;
		protected Welririx.UI.Web.Controls.EditBox	ebLotSize;
		protected Welririx.UI.Web.Controls.EditBox	ebLotUnitOfMeasure;
		protected Welririx.UI.Web.Controls.EditBox	ebLotShape;
		protected Welririx.UI.Web.Controls.EditBox	ebLotDepth;
		protected Welririx.UI.Web.Controls.EditBox	ebLotFrontage;
		protected Welririx.UI.Web.Controls.EditBox	ebPlanMedia;
		protected Welririx.UI.Web.Controls.EditBox	ebLandPriceType;
		protected Welririx.UI.Web.Controls.EditBox	ebCommonElement;
		protected Welririx.UI.Web.Controls.EditBox	ebSubDivision;
		protected Welririx.UI.Web.Controls.EditBox	ebPropertyNotes;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The Load handler is attached here, during Init, which runs before the Load stage, so
		/// Page_Load is sure to be raised.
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
