namespace Welririx.Property
{
	/// <summary>
	/// Code-behind for the second definition page (the new parcel's fields); it adds nothing to the
	/// base page.
	/// </summary>
	public class DefineParcelsPageTwo : Welririx.UI.Web.Controls.Page
	{
		public DefineParcelsPageTwo()
		{}
	}
}
