namespace Welririx.Property
{
	/// <summary>
	/// Code-behind for the multiple-parcel definition page; it adds nothing to the base page.
	/// </summary>
	public class DefineParcelsPageOne : Welririx.UI.Web.Controls.Page
	{
		public DefineParcelsPageOne()
		{}
	}
}
