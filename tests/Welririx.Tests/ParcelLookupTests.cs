/*
 * Drives the parcel lookup screen through Browser against the site shared by the Site collection.
 * Tests seed parcels with SiteFixture and check what a search lists, where zoom leads and when
 * bulk update opens. Each test uses its own ID prefix, because all tests in the collection share
 * one database and searches take wildcard patterns such as LKS%.
 */
using System;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The Parcel Lookup screen, as a user runs it.
	/// </summary>
	[Collection("Site")]
	public class ParcelLookupTests
	{
		private const string m_NoneSelected = "At least one records has to be selected";
		private readonly SiteFixture m_Site;

		public ParcelLookupTests(SiteFixture site)
		{
			m_Site = site;
		}

		/// <summary>
		/// The lookup with one search done.
		/// </summary>
		private Browser Search(params string[] changes)
		{
			// Each call opens a new Browser, with its own cookie session, and clicks the search
			// button with the given id/value pairs.
			Browser browser = new Browser(m_Site).Start("lookup");
			return browser.Click("button1", changes);
		}

		[Fact]
		public void SearchMatchesTypedFieldsDistrictAndStreetAndKeepsExpiredOutUnlessTicked()
		{
			m_Site.AddParcel("LKS-101", "Lookup one");
			m_Site.AddParcel("LKS-102", null, "2001-01-01");
			int key = m_Site.AddParcel("LKS-203");
			// LKS-203 gets district D2 and a link to address 104, so the district and street
			// searches below have something to match.
			m_Site.Scalar("INSERT INTO ParcelDistrict (Parcel, District) VALUES (@p0, 'D2'); INSERT INTO AddressParcelLink (Address, Parcel) VALUES (104, @p0)", key);
			Browser browser = new Browser(m_Site).Start("lookup");
			// Switching to the Map tab first lets the next search show that it turns the pane back
			// to List.
			browser.Post("gridParcelTabPane", "", "Map", "tab");

			browser.Click("button1", "ebParcelID", "LKS-1%");
			Assert.True(browser.Shows("LKS-101") && !browser.Shows("LKS-102") && !browser.Shows("LKS-203"));
			Assert.Contains("class=\"w-tab-on\" value=\"List\"", browser.Html);
			// Fields that are not given here are read back from the returned page, so the LKS-1%
			// filter stays.
			browser.Click("button1", "cbExpired", "on");
			Assert.True(browser.Shows("LKS-101") && browser.Shows("LKS-102"));
			// A null value removes the checkbox from the posted form, which is how an unticked box
			// is sent.
			browser.Click("button1", "cbExpired", null, "ebParcelID", "LKS%", "ebDistrict", "D2");
			Assert.True(browser.Shows("LKS-203") && !browser.Shows("LKS-101"));
			// The empty value clears the district filter while LKS% stays. LKS-203 can match Oak
			// only through its address link.
			browser.Click("button1", "ebDistrict", "", "ebStName", "Oak");
			Assert.True(browser.Shows("LKS-203") && !browser.Shows("LKS-101"));
		}

		[Fact]
		public void ZoomOpensTheViewerOfTheRow()
		{
			m_Site.AddParcel("LKZ-1");
			Browser browser = Search("ebParcelID", "LKZ-1");
			browser.Post("gridParcel", "", "0", "zoom");
			Assert.Contains("/Property/ParcelApplet/ParcelViewer.aspx?aid=", browser.Url);
			Assert.Equal("LKZ-1", browser.Value("ebParcelID"));
		}

		[Fact]
		public void UpdateOpensTheBulkUpdateOnlyWithRowsSelected()
		{
			m_Site.AddParcel("LKU-1");
			Browser browser = Search("ebParcelID", "LKU-1");
			string lookup = browser.Url;
			browser.Click("btnUpdate");
			Assert.True(browser.Shows(m_NoneSelected) && browser.Url == lookup);
			// Select gives the grid's $sel pair, which marks row 0 as chosen.
			browser.Click("btnUpdate", browser.Select("gridParcel", 0));
			Assert.Contains("/Property/ParcelApplet/ParcelBulkUpdate.aspx?aid=", browser.Url);
		}
	}
}
