/*
 * Code-behind for a read-only style parcel details panel: the editor boxes declared here are
 * matched by ID to controls in the accompanying markup, and the control adds no behaviour beyond
 * wiring an empty load handler during initialisation.
 */
using System;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace ParcelApplet
{
    public class ParcelViewerInfo : System.Web.UI.UserControl
    {
        /// <summary>
        /// Each protected field must keep the same name as its control's ID in the markup, or
        /// ASP.NET leaves it null.
        /// </summary>
        protected EditBox ebParcelName;
        protected EditBox ebParcelType;
        protected EditBox ebParcelStatus;
        protected EditBox ebArea;
        protected EditBox ebSubdivisionCode;
        protected EditBox ebSection;
        protected EditBox ebCounty;
        protected EditBox ebLot;
        protected EditBox ebBlock;
        protected EditBox ebTownship;
        protected EditBox ebMapNumber;
        protected EditBox ebRange;
        protected EditBox ebAtlasPage;
        protected EditBox ebLotSize;
        protected EditBox ebLotUnitOfMeasure;
        protected EditBox ebLotShape;
        protected EditBox ebLotDepth;
        protected EditBox ebLotFrontage;
        protected EditBox ebPlanMedia;
        protected EditBox ebLandPriceType;
        protected EditBox ebCommonElement;
        protected EditBox ebSubDivision;
        protected EditBox ebPropertyNotes;

        private void Page_Load(object sender, EventArgs e)
        {}

        /// <summary>
        /// InitializeComponent runs before base.OnInit so the Load handler is attached well before
        /// the Load event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            Load += Page_Load;
        }
    }
}
