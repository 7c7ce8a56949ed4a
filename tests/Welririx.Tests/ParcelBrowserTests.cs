/*
 * Drives the Parcel Browser with a Browser against the shared SiteFixture. Each test stores its
 * parcels through AddParcel and raw SQL, then searches, shows a result or leaves and returns. Show
 * searches by ID and selects result row 0, which fills the detail panel, whose controls start with
 * uccDetail_c_. The last two tests change the database while another screen is open, to prove the
 * detail panel is read again on return.
 */
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The Parcel Browser: its search panel, its results and its detail panel, as a user runs it.
	/// </summary>
	[Collection("Site")]
	public class ParcelBrowserTests
	{
		/// <summary>
		/// ID of the name box in the detail panel, read after each selection or return.
		/// </summary>
		private const string m_DetailName = "uccDetail_c_ebParcelName";
		private readonly SiteFixture m_Site;

		public ParcelBrowserTests(SiteFixture site)
		{
			m_Site = site;
		}

		/// <summary>
		/// The browser showing the detail of the parcel found by its ID.
		/// </summary>
		private Browser Show(string parcelId)
		{
			Browser browser = new Browser(m_Site).Start("browser");
			browser.Click("btnSearch", "ebParcelID", parcelId);
			return browser.Post("gridResults", "ShowDetail", "0", "select");
		}

		[Fact]
		public void SearchTakesQuestionMarkForOneCharacterInEveryFilterAndKeepsExpiredOutUnlessTicked()
		{
			int key = m_Site.AddParcel("BRQ-11", "Brq one");
			// BRQ-12 gets the date 2001-01-01, which the expired checks at the end rely on. BRQ-22
			// gets no values and must never match.
			m_Site.AddParcel("BRQ-12", null, "2001-01-01");
			m_Site.AddParcel("BRQ-22");
			// Gives BRQ-11 a value for every filter: parcel fields, district D1, property 100 and
			// address 100.
			m_Site.Scalar("UPDATE Parcel SET ParcelType='RES', ParcelStatus='ACT', Area='N', County='SANG', SubDivisionCode='OAK', Section='S12', Lot='L7', Block='B3' WHERE ParcelKey=@p0;"
				+ "INSERT INTO ParcelDistrict (Parcel, District) VALUES (@p0, 'D1'); INSERT INTO Property_Parcel VALUES (@p0, 100); INSERT INTO AddressParcelLink VALUES (100, @p0)", key);
			Browser browser = new Browser(m_Site).Start("browser");
			string last = "ebParcelID";
			foreach (string[] filter in new[] { new[] { "ebParcelID", "BRQ-1?" }, new[] { "ebParcelName", "Brq on?" }, new[] { "ebParcelType", "R?S" },
				new[] { "ebParcelStatus", "A?T" }, new[] { "ebArea", "?" }, new[] { "ebCounty", "SAN?" }, new[] { "ebDistrict", "D?" }, new[] { "ebSubdivision", "O?K" },
				new[] { "ebSection", "S1?" }, new[] { "ebLot", "L?" }, new[] { "ebBlock", "B?" }, new[] { "ebPropertyID", "P-?000" },
				new[] { "ebPropertyName", "Main Street Home?" }, new[] { "ebPropertyType", "HOUS?" }, new[] { "ebStName", "Mai?" } })
			{
				// Each click blanks the previous filter before setting the next one, so every
				// search runs one filter alone.
				browser.Click("btnSearch", last, "", filter[0], filter[1]);
				Assert.True(browser.Shows("BRQ-11") && !browser.Shows("BRQ-22"), filter[0]);
				last = filter[0];
			}
			// BRQ-12 also fits the pattern but stays hidden, because Expired is not ticked;
			// ticking it brings BRQ-12 back.
			browser.Click("btnSearch", last, "", "ebParcelID", "BRQ-1_");
			Assert.True(browser.Shows("BRQ-11") && !browser.Shows("BRQ-12"));
			browser.Click("btnSearch", "cbExpired", "on");
			Assert.True(browser.Shows("BRQ-11") && browser.Shows("BRQ-12"));
		}

		[Fact]
		public void StreetNumberAndNameAreMetByOneLinkedAddress()
		{
			m_Site.Scalar("INSERT INTO AddressParcelLink VALUES (100, @p0), (104, @p0)", m_Site.AddParcel("BR-101"));
			// Between them the two linked addresses hold both a 12 and an Oak, but no single one
			// has both, so the parcel must not be found.
			Browser browser = new Browser(m_Site).Start("browser").Click("btnSearch", "ebStNum", "12", "ebStName", "Oak");
			Assert.False(browser.Shows("BR-101"));
			Assert.True(browser.Click("btnSearch", "ebStName", "Main").Shows("BR-101"));
		}

		[Fact]
		public void SelectingAResultShowsItsParcelAndAKeyOfOneShowsNone()
		{
			// Parcel key 1 is inserted directly; selecting it leaves the detail panel empty.
			m_Site.Scalar("INSERT INTO Parcel (ParcelKey, ParcelID, Version, IsCurrent, ParcelName) VALUES (1, 'BRS-1', 1, 1, 'Key one')");
			int key = m_Site.AddParcel("BRS-2", "Brs two");
			// Contact 100 is the primary owner; its name, Smith, must show in the detail.
			m_Site.Scalar("UPDATE Parcel SET Township='T9' WHERE ParcelKey=@p0; INSERT INTO ParcelContactLink (ParcelKey, ContactKey, IsPrimaryOwner) VALUES (@p0, 100, 1)", key);
			Assert.Equal("", Show("BRS-1").Value(m_DetailName));
			Browser browser = Show("BRS-2");
			Assert.Equal("Brs two", browser.Value(m_DetailName));
			Assert.Equal("T9", browser.Value("uccDetail_c_ebTownship"));
			Assert.True(browser.Shows("Smith"));
		}

		[Fact]
		public void OpenShowsTheParcelInTheViewerAndReturnsToItReloaded()
		{
			m_Site.AddParcel("BRO-1", "Bro one");
			Browser browser = Show("BRO-1").Click("btnOpen");
			Assert.Equal("BRO-1", browser.Value("ebParcelID"));
			m_Site.Scalar("UPDATE Parcel SET ParcelName = 'Bro changed' WHERE ParcelID = 'BRO-1'");
			// Closing the viewer returns to the browser, and the detail shows the name changed in
			// the database, not the name shown before.
			browser.Post("NavigationBar1", "", "", "close");
			Assert.Equal("Bro changed", browser.Value(m_DetailName));
		}

		[Fact]
		public void ZoomingAContactShowsItAndCloseReturnsToTheReloadedParcel()
		{
			int key = m_Site.AddParcel("BRC-1", "Brc one");
			m_Site.Scalar("INSERT INTO ParcelContactLink (ParcelKey, ContactKey, IsPrimaryOwner) VALUES (@p0, 101, 1)", key);
			Browser browser = Show("BRC-1").Post("gridParcelContactLinks", "OnContactZoom", "0", "zoom");
			Assert.Equal("robert.jones@example.com", browser.Value("ebEmail"));

			// Both the new name and the newly linked contact 102 (Garcia) must show once the
			// contact screen is closed.
			m_Site.Scalar("UPDATE Parcel SET ParcelName='Brc changed' WHERE ParcelKey=@p0; INSERT INTO ParcelContactLink (ParcelKey, ContactKey, IsPrimaryOwner) VALUES (@p0, 102, 0)", key);
			browser.Post("NavigationBar1", "", "", "close");
			Assert.Equal("Brc changed", browser.Value(m_DetailName));
			Assert.True(browser.Shows("Garcia"));
		}
	}
}
