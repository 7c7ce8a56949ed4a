using System;
using Welririx.UI.Web.Controls;

namespace Welririx.Property
{
	/// <summary>
	/// Summary description for ParcelBulkUpdate.
	/// </summary>
	public class ParcelBulkUpdate : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// Page for updating several parcels at once; the load handler does nothing.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		public ParcelBulkUpdate()
		{ }
	}
}
