/*
 * Drives the address link screen through a browser session: it finds two parcels in the lookup,
 * opens the screen on the first, adds the second through the parcel search, adds two addresses,
 * links twice and checks the stored links. Closing the screen must lead back to a lookup whose
 * search has been run again.
 */
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The address link screen, opened from the Parcel Lookup, as a user runs it.
	/// </summary>
	[Collection("Site")]
	public class AddressParcelLinkTests
	{
		private readonly SiteFixture m_Site;

		public AddressParcelLinkTests(SiteFixture site)
		{
			m_Site = site;
		}

		[Fact]
		public void LinksEachAddedAddressToEachSelectedOrAddedParcelOnceAndClosesToTheRefreshedLookup()
		{
			int key = m_Site.AddParcel("ALK-A");
			m_Site.AddParcel("ALK-B");
			// The existing link of address 103 to ALK-A means a Link that adds duplicates would
			// push the count below past four.
			m_Site.Scalar("INSERT INTO AddressParcelLink (Address, Parcel) VALUES (103, @p0)", key);
			Browser browser = new Browser(m_Site).Start("lookup").Click("button1", "ebParcelID", "ALK-%");
			browser.Click("btnAddressLink", browser.Select("gridParcel", 0));
			browser.Click("btnAddRight").Click("btnSearch", "ebParcelID", "ALK-B").Post("gridParcels", "Select", "0", "select");
			Assert.True(browser.Shows("ALK-A") && browser.Shows("ALK-B"));

			// Row 4 is added twice, so the check after the loop, a split into exactly two pieces,
			// requires its address to be listed only once.
			foreach (int row in new[] { 3, 4, 4 })
			{
				browser.Click("btnAddLeft").Click("btnSelect", browser.Select("gridAddress", row));
			}
			Assert.True(browser.Shows("205 E Oak Ave") && browser.Html.Split(new[] { "211 E Oak Ave" }, System.StringSplitOptions.None).Length == 2);
			// Four links is two addresses times two parcels, so neither the second Link click nor
			// the pre-existing link may add a row.
			for (int i = 0; i < 2; i++)
			{
				browser.Click("btnLink", "leftGrid$sel", "0\n1", "rightGrid$sel", "0\n1");
			}
			Assert.Equal(4L, m_Site.Scalar("SELECT COUNT(*) FROM AddressParcelLink l JOIN Parcel p ON p.ParcelKey = l.Parcel WHERE p.ParcelID LIKE 'ALK-%' AND l.Address IN (103, 104)"));

			// ALK-C is stored after the lookup's search ran, so seeing it after close shows that
			// the lookup searched again.
			m_Site.AddParcel("ALK-C");
			browser.Post("NavigationBar1", "", "", "close");
			Assert.True(browser.Shows("Include expired parcels") && browser.Shows("ALK-C"));
		}
	}
}
