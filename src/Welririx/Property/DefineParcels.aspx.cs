namespace Welririx.Property
{
	/// <summary>
	/// Code-behind for the single-parcel definition page; it adds nothing to the base page.
	/// </summary>
	public class DefineParcelsPageTwo : Welririx.UI.Web.Controls.Page
	{
		public DefineParcelsPageTwo()
		{}
	}
}
