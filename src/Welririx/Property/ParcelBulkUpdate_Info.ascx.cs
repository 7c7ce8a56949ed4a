/*
 * A user control that holds the edit boxes for the general parcel information tab of the bulk
 * update form. It covers name, type, status, area, survey location, lot dimensions and shape, plan
 * media, land price type, common element, subdivision and notes. It has no logic of its own:
 * OnInit attaches an empty Page_Load handler before the base initialization, and values move only
 * through the edit boxes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Data;


namespace Welririx.Property
{
    public class ParcelBulkUpdate_Info : System.Web.UI.UserControl
    {
        /// <summary>
        /// Each field is assigned by ASP.NET from the markup control with the same ID. A field
        /// whose ID is missing from the markup stays null.
        /// </summary>
        protected Welririx.UI.Web.Controls.EditBox ebParcelName;
        protected Welririx.UI.Web.Controls.EditBox ebParcelType;
        protected Welririx.UI.Web.Controls.EditBox ebParcelStatus;
        protected Welririx.UI.Web.Controls.EditBox ebArea;
        protected Welririx.UI.Web.Controls.EditBox ebSubdivisionCode;
        protected Welririx.UI.Web.Controls.EditBox ebSection;
        protected Welririx.UI.Web.Controls.EditBox ebCounty;
        protected Welririx.UI.Web.Controls.EditBox ebLot;
        protected Welririx.UI.Web.Controls.EditBox ebBlock;
        protected Welririx.UI.Web.Controls.EditBox ebTownship;
        protected Welririx.UI.Web.Controls.EditBox ebMapNumber;
        protected Welririx.UI.Web.Controls.EditBox ebRange;
        protected Welririx.UI.Web.Controls.EditBox ebAtlasPage;
        protected Welririx.UI.Web.Controls.EditBox ebLotSize;
        protected Welririx.UI.Web.Controls.EditBox ebLotUnitOfMeasure;
        protected Welririx.UI.Web.Controls.EditBox ebLotShape;
        protected Welririx.UI.Web.Controls.EditBox ebLotDepth;
        protected Welririx.UI.Web.Controls.EditBox ebLotFrontage;
        protected Welririx.UI.Web.Controls.EditBox ebPlanMedia;
        protected Welririx.UI.Web.Controls.EditBox ebLandPriceType;
        protected Welririx.UI.Web.Controls.EditBox ebCommonElement;
        protected Welririx.UI.Web.Controls.EditBox ebSubDivision;
        protected Welririx.UI.Web.Controls.EditBox ebPropertyNotes;
        #region Web Form Designer generated code
        /// <summary>
        /// The Load handler is attached during initialization, ahead of the base init, so it is in
        /// place before the Load phase.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP+ Windows Form Designer.
            //
            InitializeComponent();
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

        /// <summary>
        /// Empty, so loading this tab does not change any edit box values.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
