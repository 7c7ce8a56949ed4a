/*
 * Runs the Consolidate Parcels screen and its Define Parcels wizard through a browser session,
 * with results checked in the page and in the database. Open stores two parcels and opens the
 * screen with both selected as parents. Child runs the wizard for one child. Click posts a button
 * with both parents, chosen children and an action. Each test uses its own ParcelID prefix, so the
 * LIKE patterns in its queries match only its own parcels, even though the "Site" collection
 * shares the fixture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The Consolidate Parcels screen and its Define Parcels wizard, as a user runs them.
	/// </summary>
	[Collection("Site")]
	public class ConsolidateParcelTests
	{
		private readonly SiteFixture m_Site;

		public ConsolidateParcelTests(SiteFixture site)
		{
			m_Site = site;
		}

		/// <summary>
		/// Stores the parcels prefix-A and prefix-B and opens the screen on them from the lookup.
		/// </summary>
		private Browser Open(string prefix)
		{
			// Only the A parcel gets the name "Base", which the wizard's copied fields are checked
			// against.
			m_Site.AddParcel(prefix + "-A", "Base");
			m_Site.AddParcel(prefix + "-B");
			Browser browser = new Browser(m_Site).Start("lookup").Click("button1", "ebParcelID", prefix + "-%");
			// Rows 0 and 1 of the lookup grid are both selected, so both stored parcels become
			// parents.
			return browser.Click("btnConsolidate", browser.Select("gridParcel", 0, 1));
		}

		/// <summary>
		/// Defines one child: page one with the changes, Next, then Finish with its ParcelID.
		/// </summary>
		private static void Child(Browser browser, string id, params string[] pageOne)
		{
			// pageOne holds name and value pairs posted with Next, such as the copy options.
			browser.Click("btnAddRight").Click("btnNext", pageOne).Click("btnFinish", "ebParcelID", id);
		}

		/// <summary>
		/// Clicks a button with every parent and the given children selected and the action.
		/// </summary>
		private static void Click(Browser browser, string button, string action, params int[] children)
		{
			// An empty action string posts no action, which the tests expect to leave the parents
			// unchanged.
			List<string> changes = new List<string> { "ddAction", action };
			changes.AddRange(browser.Select("leftGrid", 0, 1));
			changes.AddRange(browser.Select("rightGrid", children));
			browser.Click(button, changes.ToArray());
		}

		[Fact]
		public void OpensWithTheSelectedParentsAndAddsOneThroughThePopup()
		{
			// CNOX does not match the CNO-% pattern, so it must be absent until the popup adds it.
			m_Site.AddParcel("CNOX");
			Browser browser = Open("CNO");
			Assert.True(browser.Shows("Parent parcels") && browser.Shows("CNO-A") && browser.Shows("CNO-B") && !browser.Shows("CNOX"));

			browser.Click("btnAddLeft").Click("btnSearch", "ebParcelID", "CNOX");
			browser.Post("gridParcels", "Select", "0", "select");
			Assert.Contains("ConsolidateParcel.aspx", browser.Url);
			Assert.True(browser.Shows("CNO-A") && browser.Shows("CNOX"));
		}

		[Fact]
		public void DefinesOneChildFromABaseParcel()
		{
			Browser browser = Open("CNS").Click("btnAddRight");
			// The update runs after the screen opened; the wizard is expected to show the new type
			// but an empty lot.
			m_Site.Scalar("UPDATE Parcel SET ParcelType = 'RES', Lot = '7' WHERE ParcelID = 'CNS-A'");

			// CNS-NONE is not stored, so Next must stay on page one with the ParcelID message.
			browser.Click("btnNext", "ebParcel", "CNS-NONE", "basic", "on");
			Assert.True(browser.Url.Contains("DefineParcelsPageOne") && browser.Shows("Is not a valid value for ParcelID"));
			browser.Click("btnNext", "ebParcel", "CNS-A");
			Assert.True(browser.Value("ebParcelName") == "Base" && browser.Value("ebParcelType") == "RES" && browser.Value("ebLot") == "");
			browser.Click("btnPrevious");
			// Going back must keep the basic option ticked and the chosen base parcel fixed in a
			// disabled box.
			Assert.Matches("id=\"basic\"[^>]*checked", browser.Html);
			Assert.Matches("id=\"ebParcel\"[^>]*value=\"CNS-A\" disabled", browser.Html);
			browser.Click("btnNext").Click("btnFinish", "ebParcelID", "CNS-C");
			Assert.True(browser.Shows("Child parcels") && browser.Shows("CNS-C") && browser.Shows("RES"));
		}

		[Fact]
		public void DefinesASeriesOfChildren()
		{
			Browser browser = Open("CNM").Click("btnAddRight");
			browser.Post("ddAdd", "ChangeAddOption", "", "rule", "ddAdd", "Multiple");

			// This range gives the "Too small" message and keeps page one; from 1 to 3 with width
			// 3 and fill 0 gives CNM-001 to CNM-003.
			browser.Click("btnNext", "ebPrefix", "CNM-", "ebSuffixFrom", "3", "ebSuffixTo", "3", "ebWidth", "3", "ebFill", "0");
			Assert.True(browser.Url.Contains("DefineParcelsPageOne") && browser.Shows("Too small"));
			browser.Click("btnNext", "ebSuffixFrom", "1").Click("btnFinish", "ebParcelName", "Series");
			Assert.True(browser.Shows("CNM-001") && browser.Shows("CNM-002") && browser.Shows("CNM-003") && !browser.Shows("CNM-004"));
			// Four pieces means the name cell appears three times, once per child.
			Assert.Equal(4, browser.Html.Split(new[] { "<td>Series</td>" }, StringSplitOptions.None).Length);
		}

		[Fact]
		public void LinkExpiresOrVersionsTheParentsAndCreatesTheChildrenWithTheTickedRows()
		{
			Browser browser = Open("CNL");
			// Address 100 and contact 100 are linked to both parents, address 101 only to B, and
			// district D1 only to A.
			m_Site.Scalar("INSERT INTO AddressParcelLink SELECT 100, ParcelKey FROM Parcel WHERE ParcelID LIKE 'CNL-_'; INSERT INTO AddressParcelLink SELECT 101, ParcelKey FROM Parcel WHERE ParcelID = 'CNL-B';"
				+ "INSERT INTO ParcelContactLink (ParcelKey, ContactKey, IsPrimaryOwner) SELECT ParcelKey, 100, 0 FROM Parcel WHERE ParcelID LIKE 'CNL-_';"
				+ "INSERT INTO ParcelDistrict (Parcel, District) SELECT ParcelKey, 'D1' FROM Parcel WHERE ParcelID = 'CNL-A'");
			Child(browser, "CNL-C", "addresses", "on", "contacts", "on", "districts", "on");
			Click(browser, "btnLink", "Expire", 0);
			Assert.Equal(2L, m_Site.Scalar("SELECT COUNT(*) FROM Parcel WHERE ParcelID LIKE 'CNL-_' AND ExpireDate IS NOT NULL"));
			// "2 2 1 1" is one hierarchy row per parent, addresses 100 and 101 once each, contact
			// 100 once and the single district.
			Assert.Equal("2 2 1 1", m_Site.Scalar("SELECT (SELECT COUNT(*) FROM ParcelHierarchy WHERE ChildParcel = k) || ' ' || (SELECT COUNT(*) FROM AddressParcelLink WHERE Parcel = k) || ' '"
				+ " || (SELECT COUNT(*) FROM ParcelContactLink WHERE ParcelKey = k) || ' ' || (SELECT COUNT(*) FROM ParcelDistrict WHERE Parcel = k) FROM (SELECT ParcelKey k FROM Parcel WHERE ParcelID = 'CNL-C')"));

			browser = Open("CNV");
			Child(browser, "CNV-C");
			Click(browser, "btnLink", "Version", 0);
			// Versioning must leave each parent with a current version 2 row, and both are linked
			// as parents of CNV-C.
			Assert.Equal(2L, m_Site.Scalar("SELECT COUNT(*) FROM ParcelHierarchy h JOIN Parcel p ON p.ParcelKey = h.ParentParcel AND p.Version = 2 AND p.IsCurrent"
				+ " JOIN Parcel c ON c.ParcelKey = h.ChildParcel WHERE c.ParcelID = 'CNV-C'"));
		}

		[Fact]
		public void LinkWithoutActionLeavesTheParentsAndRefusesAStoredParcelID()
		{
			// CNNX is stored first, so the child with that ParcelID is refused when Link is posted
			// with it ticked.
			m_Site.AddParcel("CNNX");
			Browser browser = Open("CNN");
			Child(browser, "CNNX");
			Child(browser, "CNN-C");
			Click(browser, "btnLink", "", 0);
			Assert.True(browser.Shows("CNNX already exists in the system."));
			Click(browser, "btnLink", "", 1);
			Assert.Equal(2L, m_Site.Scalar("SELECT COUNT(*) FROM ParcelHierarchy h JOIN Parcel c ON c.ParcelKey = h.ChildParcel WHERE c.ParcelID = 'CNN-C'"));
			// "2/2" means both parents are still at version 1 and unexpired after a Link with no
			// action.
			Assert.Equal("2/2", m_Site.Scalar("SELECT SUM(Version = 1 AND ExpireDate IS NULL) || '/' || COUNT(*) FROM Parcel WHERE ParcelID IN ('CNN-A', 'CNN-B')"));
		}

		[Fact]
		public void FinishNeedsTheIDOfASingleChildAndLinkTwiceAddsAndCopiesNothingMore()
		{
			Browser browser = Open("CNT");
			m_Site.Scalar("INSERT INTO ParcelDistrict (Parcel, District) SELECT ParcelKey, 'D1' FROM Parcel WHERE ParcelID = 'CNT-A'");
			// An empty ParcelID on Finish must give the Required message; Finish then succeeds
			// with an ID.
			Child(browser, "", "districts", "on");
			Assert.Contains("ebParcelID_msg\">Required", browser.Html);
			browser.Click("btnFinish", "ebParcelID", "CNT-C");
			Click(browser, "btnLink", "", 0);
			Click(browser, "btnLink", "", 0);
			// After two Link clicks, "2 1" means two hierarchy rows and one copied district, as
			// after one.
			Assert.Equal("2 1", m_Site.Scalar("SELECT (SELECT COUNT(*) FROM ParcelHierarchy WHERE ChildParcel = k) || ' ' || (SELECT COUNT(*) FROM ParcelDistrict WHERE Parcel = k) FROM (SELECT ParcelKey k FROM Parcel WHERE ParcelID = 'CNT-C')"));
		}

		[Fact]
		public void CreateChildrenStoresTheSelectedChildrenWithoutLinks()
		{
			Browser browser = Open("CNK");
			Child(browser, "CNK-C");
			Child(browser, "CNK-D");
			// Only child row 1, CNK-D, is ticked; the "0" shows that no hierarchy rows were made.
			Click(browser, "btnCreateChildren", "", 1);
			Assert.Equal("CNK-D 0", m_Site.Scalar("SELECT GROUP_CONCAT(ParcelID) || ' ' || (SELECT COUNT(*) FROM ParcelHierarchy WHERE ChildParcel IN (SELECT ParcelKey FROM Parcel WHERE ParcelID LIKE 'CNK-_'))"
				+ " FROM Parcel WHERE ParcelID IN ('CNK-C', 'CNK-D')"));
		}
	}
}
