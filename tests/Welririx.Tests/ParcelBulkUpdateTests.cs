/*
 * Drives the bulk update screen with a Browser against the shared SiteFixture. Open stores three
 * parcels, finds them in the lookup with a % pattern, selects all three and clicks Update to reach
 * the screen. Act sets one tab's action (Add, Replace, Delete or None) through ChangeActionRule.
 * Typed or popup-picked values are then applied by Update, which reports how many items it
 * changed. Column reads back one column of the three parcels' rows as a single ordered string, so
 * each result is checked against one literal.
 */
using System;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The bulk update screen, opened from the parcel lookup with three selected parcels.
	/// </summary>
	[Collection("Site")]
	public class ParcelBulkUpdateTests
	{
		private readonly SiteFixture m_Site;

		public ParcelBulkUpdateTests(SiteFixture site)
		{
			m_Site = site;
		}

		/// <summary>
		/// Stores the parcels prefix-1 to prefix-3, finds them in the lookup, selects them and
		/// clicks Update.
		/// </summary>
		private Browser Open(string prefix, out int[] keys)
		{
			Browser browser = new Browser(m_Site).Start("lookup");
			keys = new int[3];
			for (int i = 0; i < 3; i++)
				keys[i] = m_Site.AddParcel(prefix + "-" + (i + 1), "Name " + (i + 1));
			// The % pattern matches prefix-1 to prefix-3, and rows 0, 1 and 2 of the result grid
			// are selected.
			browser.Click("button1", "ebParcelID", prefix + "-%");
			return browser.Click("btnUpdate", browser.Select("gridParcel", 0, 1, 2));
		}

		private static Browser Act(Browser browser, string actionList, string action)
		{
			// The action list is both the control posted to and the field carrying the chosen
			// action.
			return browser.Post(actionList, "ChangeActionRule", "", "rule", actionList, action);
		}

		/// <summary>
		/// A column of the three parcels' rows of a table, in parcel order, joined by spaces.
		/// </summary>
		private string Column(string table, string column, int[] keys, string parcel = "Parcel")
		{
			// The inner query sorts by parcel key and then by value, so the joined string has a
			// fixed order. The parcel argument names the key column: ParcelKey for Parcel itself,
			// ChildParcel for ParcelHierarchy.
			return Convert.ToString(m_Site.Scalar("SELECT group_concat(v, ' ') FROM (SELECT " + column + " AS v FROM " + table + " WHERE " + parcel + " IN (@p0, @p1, @p2) ORDER BY " + parcel + ", v)", keys[0], keys[1], keys[2]));
		}

		/// <summary>
		/// Picks, in the address popup opened from box, the address with that street number.
		/// </summary>
		private static void PickAddress(Browser browser, string box, string number)
		{
			browser.Post(box, "OnClickPopupAddress");
			browser.Click("btnSearch", "ebStNum", number);
			browser.Click("btnSelect", browser.Select("gridAddress", 0));
		}

		/// <summary>
		/// Picks, in the parcel popup opened by button, the parcel with that ID.
		/// </summary>
		private static void PickParcel(Browser browser, string button, string parcelId)
		{
			browser.Click(button);
			browser.Click("btnSearch", "ebParcelID", parcelId);
			browser.Post("gridParcels", "Select", "0", "select");
		}

		[Fact]
		public void InfoFieldsTypedGoToEverySelectedParcel()
		{
			int[] keys;
			Browser browser = Open("BULK-I", out keys);
			// Parcel names are not posted, so they stay as stored, while every parcel gets lot 7
			// and type RES, one item each.
			browser.Click("btnUpdate", "ebLot", "7", "ebParcelType", "RES");
			Assert.True(browser.Shows("3 items updated."));
			Assert.Equal("Name 1/7/RES Name 2/7/RES Name 3/7/RES", Column("Parcel", "ParcelName || '/' || Lot || '/' || ParcelType", keys, "ParcelKey"));
		}

		[Fact]
		public void ChildRowsAreAddedReplacedAndDeletedTabByTab()
		{
			int[] keys;
			Browser browser = Open("BULK-C", out keys);
			m_Site.Scalar("INSERT INTO ParcelZone (Parcel, Zoning) VALUES (@p0, 'R1'), (@p1, 'C1')", keys[0], keys[1]);
			m_Site.Scalar("INSERT INTO ParcelNotice (Parcel, Type) VALUES (@p0, 'VIOL'), (@p0, 'HEAR')", keys[0]);
			m_Site.Scalar("INSERT INTO ParcelLandUse (Parcel, LandUseType) VALUES (@p0, 'HOME')", keys[2]);
			m_Site.Scalar("INSERT INTO ParcelLien (Parcel, FilingNumber) VALUES (@p0, 'F1'), (@p1, 'F2')", keys[0], keys[1]);
			Act(browser, "DistrictAction", "Add");
			Act(browser, "ZoneAction", "Replace");
			Act(browser, "NoticesAction", "Delete");
			Act(browser, "EasementsAction", "Add");
			Act(browser, "LanduseAction", "Replace");
			Act(browser, "LienAction", "Delete");
			Act(browser, "ImperviousAction", "Add");
			// 13 items are changed. Three each come from adding a district, an easement and an
			// impervious area (9). One each comes from the R1 zone, the VIOL notice, the HOME land
			// use and the F1 lien (4), since each of those exists on only one parcel.
			browser.Click("btnUpdate", "ebAddDistrict", "D1", "ebAddZoning", "R2", "ebSearchZoning", "R1", "ebSearchNoticeType", "VIOL", "ebAddEasementType", "UTIL",
				"ebAddLandUseType", "SHOP", "ebSearchLandUseType", "HOME", "ebSearchFilingNumber", "F1", "ebAddEffectiveDate", "2024-05-01", "ebAddImperviousAreaValue", "120");
			Assert.True(browser.Shows("13 items updated."));
			Assert.Equal("D1 D1 D1", Column("ParcelDistrict", "District", keys));
			// Only keys[0] had R1, so it now has R2, while keys[1] keeps C1.
			Assert.Equal("R2 C1", Column("ParcelZone", "Zoning", keys));
			Assert.Equal("HEAR", Column("ParcelNotice", "Type", keys));
			Assert.Equal("UTIL UTIL UTIL", Column("ParcelEasement", "Type", keys));
			Assert.Equal("SHOP", Column("ParcelLandUse", "LandUseType", keys));
			Assert.Equal("F2", Column("ParcelLien", "FilingNumber", keys));
			Assert.Equal("120 120 120", Column("ParcelImperviousArea", "ImperviousAreaValue", keys));
		}

		[Fact]
		public void AddressesPickedInThePopupAreAddedAndReplacedByStreetName()
		{
			int[] keys;
			Browser browser = Open("BULK-A", out keys);
			m_Site.Scalar("INSERT INTO AddressParcelLink (Address, Parcel) VALUES (100, @p0), (100, @p1), (104, @p1)", keys[0], keys[1]);
			Act(browser, "AddressAction", "Add");
			PickAddress(browser, "txtAddAddress", "205");
			Assert.Equal("205 E Oak Ave, Springfield, IL 62702", browser.Value("txtAddAddress"));
			browser.Click("btnUpdate");
			// Add links the picked address to all three parcels.
			Assert.True(browser.Shows("3 items updated."));

			// Switching to None and then Replace clears the box that Add filled.
			Act(browser, "AddressAction", "None");
			Act(browser, "AddressAction", "Replace");
			Assert.Equal("", browser.Value("txtAddAddress"));
			PickAddress(browser, "txtAddAddress", "211");
			PickAddress(browser, "txtReplaceAddress", "12");
			// In Replace mode the popup fills only the street name, because replacing matches
			// addresses by street.
			Assert.Equal("E Oak Ave", browser.Value("txtAddAddress"));
			Assert.Equal("N Main St", browser.Value("txtReplaceAddress"));
			browser.Click("btnUpdate");
			// Only one parcel counts as updated, and a message is shown for BULK-A-2.
			Assert.True(browser.Shows("1 items updated. BULK-A-2: "));
			Assert.Equal("103 104 103 104 103", Column("AddressParcelLink", "Address", keys));
		}

		[Fact]
		public void ParentsAndChildrenPickedInTheParcelPopupAreLinked()
		{
			int[] keys;
			Browser browser = Open("BULK-H", out keys);
			m_Site.AddParcel("BULK-HP");
			m_Site.AddParcel("BULK-HC");
			Act(browser, "HierarchyAction", "Replace");
			Act(browser, "Hierarchy_childAction", "Replace");
			// In Replace mode each tab fills both its new-value box and its search box; the check
			// below reads all four.
			PickParcel(browser, "btnParentAddUpdate", "BULK-HP");
			PickParcel(browser, "btnParentSearch", "BULK-HC");
			PickParcel(browser, "btnChildAddUpdate", "BULK-HC");
			PickParcel(browser, "btnChildSearch", "BULK-HP");
			Assert.Equal("BULK-HP BULK-HC BULK-HC BULK-HP", string.Join(" ", browser.Value("hierarchy_EditBox1"), browser.Value("hierarchy_EditBox5"), browser.Value("Hierarchy_child__EditBox1"), browser.Value("Hierarchy_child__EditBox5")));
			// Switching to Add keeps the picked values, and Update then links BULK-HP as the
			// parent and BULK-HC as the child of each parcel: 3 + 3 = 6 items.
			Act(browser, "HierarchyAction", "Add");
			Act(browser, "Hierarchy_childAction", "Add");
			browser.Click("btnUpdate");
			Assert.True(browser.Shows("6 items updated."));
			string links = "SELECT count(*) FROM ParcelHierarchy h JOIN Parcel p ON p.ParcelKey = h.ParentParcel JOIN Parcel c ON c.ParcelKey = h.ChildParcel WHERE p.ParcelID LIKE @p0 AND c.ParcelID LIKE @p1";
			// LIKE with _ matches exactly one trailing character, so BULK-H-1 to BULK-H-3 are
			// counted, but not BULK-HP or BULK-HC.
			Assert.Equal(3L, m_Site.Scalar(links, "BULK-HP", "BULK-H-_"));
			Assert.Equal(3L, m_Site.Scalar(links, "BULK-H-_", "BULK-HC"));

			Act(browser, "Hierarchy_childAction", "None");
			// An unknown parent ID changes nothing: each parcel gets a message, and the parent
			// links stay at three.
			browser.Click("btnUpdate", "hierarchy_EditBox1", "NOPE");
			Assert.True(browser.Shows("0 items updated.") && browser.Shows("BULK-H-1: "));
			Assert.Equal(3L, m_Site.Scalar(links, "BULK-HP", "BULK-H-_"));
		}

		[Fact]
		public void ReplaceKeepsAnEmptyAmountAndDeleteWherePickedParentRemovesOnlyThoseLinks()
		{
			int[] keys;
			Browser browser = Open("BULK-E", out keys);
			int parent = m_Site.AddParcel("BULK-EP");
			m_Site.Scalar("INSERT INTO ParcelLien (Parcel, FilingNumber, Amount) VALUES (@p0, 'F1', 1500)", keys[0]);
			m_Site.Scalar("INSERT INTO ParcelHierarchy (ParentParcel, ChildParcel) VALUES (@p0, @p1), (@p0, @p2), (@p2, @p1)", parent, keys[0], keys[2]);
			Act(browser, "LienAction", "Replace");
			Act(browser, "HierarchyAction", "Delete");
			PickParcel(browser, "btnParentSearch", "BULK-EP");
			// Amount is left empty, so replacing F1 changes only the status and keeps 1500.
			browser.Click("btnUpdate", "ebAddFilingStatus", "REL", "ebSearchFilingNumber", "F1");
			Assert.Equal("REL 1500", Column("ParcelLien", "FilingStatus || ' ' || Amount", keys));
			// The three links are EP>k0, EP>k2 and k2>k0. Deleting those whose parent is BULK-EP
			// leaves only keys[2]>keys[0].
			Assert.Equal(keys[2] + ">" + keys[0], Column("ParcelHierarchy", "ParentParcel || '>' || ChildParcel", keys, "ChildParcel"));
		}
	}
}
