/*
 * Code-behind for a lien tab that exposes a grid and its column definitions to the markup, with an
 * empty Page_Load attached during initialisation.
 */
using System;
using System.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
	/// <summary>
	/// Declared abstract, so ASP.NET instantiates only the class it generates from the markup,
	/// which derives from this one.
	/// </summary>
	public abstract class ParcelViewerTabLiens : System.Web.UI.UserControl
	{
		#region Protected Members

		#region HQWebControls
        /// <summary>
        /// Column and grid fields are filled from markup controls whose IDs match these names;
        /// renaming one here without the markup leaves it null.
        /// </summary>
        protected GridColumn alvtComments;
        protected GridColumn alvtFiledBy;
        protected GridColumn alvtFiledDTTM;
        protected GridColumn alvtFiledLocation;
        protected GridColumn alvtFilingNum;
        protected GridColumn alvtFilingStatus;
        protected GridColumn alvtFilingType;
        protected GridColumn alvtGrantee;
		protected GridColumn alvtGrantor;
		protected GridColumn alvtAmount;
		protected GridColumn alvtHoldNum;
		protected GridColumn alvtKeyCol;
        protected GridColumn alvtResolvedBy;
		protected GridColumn alvtResolution;
		protected GridColumn alvtResolvedDTTM;
		protected GridColumn alvtServiceAuth;
        protected Grid grdParcelLien;
		protected GridColumn alvtUpdatedDTTM;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
		}
		#endregion

		#region Web Form Designer generated code
		/// <summary>
		/// Hooks Page_Load before the base initialisation so it is registered ahead of the Load
		/// event.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion		
	}
}
