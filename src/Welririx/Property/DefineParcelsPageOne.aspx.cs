namespace Welririx.Property
{
	/// <summary>
	/// Code-behind for the first definition page (one parcel or a series, and what to copy); it
	/// adds nothing to the base page.
	/// </summary>
	public class DefineParcelsPageOne : Welririx.UI.Web.Controls.Page
	{
		public DefineParcelsPageOne()
		{}
	}
}
