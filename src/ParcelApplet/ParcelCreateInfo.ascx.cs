/*
 * A user control whose only content is a set of edit-box fields for parcel attributes: name, type,
 * status, area, survey location (section, township, range, lot, block, county), lot dimensions,
 * plan media, land price type, common element, subdivision and notes. It adds no logic of its own.
 * OnInit attaches an empty Page_Load handler and then runs the base initialization, so all parcel
 * values are read and written through the edit boxes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Welririx.Core;

namespace ParcelApplet
{
    public class ParcelCreateInfo : System.Web.UI.UserControl
    {
        #region Fields
        /// <summary>
        /// These protected fields are filled by ASP.NET from controls in the markup that have the
        /// same IDs. If an ID changes in one place but not the other, the field stays null.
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
        #endregion


        #region Web Form Designer generated code
        /// <summary>
        /// The Load handler is attached here during initialization, before the base class runs its
        /// own init. This guarantees it is registered ahead of the Load phase.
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
        /// Does nothing, so loading the control leaves the edit boxes with whatever values the
        /// markup and view state give them.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }
    }
}
