using System;
using Welririx.UI.Web.Controls;

namespace ParcelApplet
{
	/// <summary>
	///		User control showing the attachments of a parcel.
	/// </summary>
	public class ParcelAttachments : System.Web.UI.UserControl
	{

		#region Controls
		protected Welririx.UI.Web.Controls.AttachmentsCtl AttachmentsCtl1;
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
