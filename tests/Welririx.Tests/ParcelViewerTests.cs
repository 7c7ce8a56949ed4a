/*
 * Walks the parcel viewer as a user does. Each test seeds parcels with SiteFixture and opens the
 * viewer by searching the lookup and zooming on the first row. It then posts tab, grid, navigation
 * and message-box events through one Browser, whose page state carries from step to step. Row
 * counts taken through SiteFixture.Scalar check what each event stored. Row and Answer build the
 * fields that grid editors and message boxes expect. Tests keep their own ID prefixes because the
 * whole collection shares one site and one database.
 */
using System;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The parcel viewer, opened from the lookup, its tabs and the screens they open.
	/// </summary>
	[Collection("Site")]
	public class ParcelViewerTests
	{
		private readonly SiteFixture m_Site;

		public ParcelViewerTests(SiteFixture site)
		{
			m_Site = site;
		}

		private Browser Open(string parcelId, string tab = null)
		{
			// Zoom is posted on row 0, so when the pattern matches several parcels the viewer
			// opens on the first one listed and its navigation bar reaches the rest.
			Browser b = new Browser(m_Site).Start("lookup").Click("button1", "ebParcelID", parcelId).Post("gridParcel", "", "0", "zoom");
			return tab == null ? b : b.Post("tpnParcelInfo", "", tab, "tab");
		}

		private long Count(string sql, params object[] values)
		{
			// sql is the text after FROM: a table, usually with a WHERE clause, whose @p0, @p1 are
			// bound from values.
			return Convert.ToInt64(m_Site.Scalar("SELECT COUNT(*) FROM " + sql, values));
		}

		/// <summary>
		/// Raises a grid's event on a row ("new": the new-row editor) with cells filled in pairs.
		/// </summary>
		private static Browser Row(Browser b, string grid, string rule, string evt, string row, params string[] cells)
		{
			// Each even-indexed entry is a cell name and is replaced by the full field name. For
			// example, cell gcValue on row 0 becomes the grid's full id plus $0$gcValue. The array
			// is changed in place.
			for (int i = 0; i < cells.Length; i += 2)
				cells[i] = b.Id(grid) + "$" + row + "$" + cells[i];
			// The new-row editor takes an empty argument, and other events take the row position.
			return b.Post(grid, rule, row == "new" ? "" : row, evt, cells);
		}

		private static Browser Answer(Browser b, string button)
		{
			// An empty source, the button's caption as argument and the msgbox event together
			// answer the message box the page shows.
			return b.Post(null, "", button, "msgbox");
		}

		[Fact]
		public void OpensFromTheLookupAndMovesThroughItsRows()
		{
			m_Site.AddParcel("VWO-1");
			// VWO-2 is stored but made non-current, so the viewer shows it without the Create New
			// Version command.
			m_Site.Scalar("UPDATE Parcel SET IsCurrent=0 WHERE ParcelKey=@p0", m_Site.AddParcel("VWO-2"));
			Browser b = Open("VWO-%");
			Assert.True(b.Value("ebParcelID") == "VWO-1" && b.Shows("Create New Version"));
			b.Post("NavigationBar1", "", "", "next");
			Assert.True(b.Value("ebParcelID") == "VWO-2" && !b.Shows("Create New Version"));
			Assert.Equal("VWO-1", b.Post("NavigationBar1", "", "", "prev").Value("ebParcelID"));

			// The search runs before the parcel is deleted, so the row is still listed when zoom
			// is posted. At that point the viewer has no parcel to open.
			Browser lookup = new Browser(m_Site).Start("lookup").Click("button1", "ebParcelID", "VWO-2");
			m_Site.Scalar("DELETE FROM Parcel WHERE ParcelID='VWO-2'");
			Assert.Contains("/Applet.aspx", lookup.Post("gridParcel", "", "0", "zoom").Url);
		}

		[Fact]
		public void EachTabLoadsItsContentTheInfoTabFirst()
		{
			m_Site.AddParcel("VWT-1", "Tabbed");
			Browser b = Open("VWT-1");
			Assert.Contains("tpgParcelCreateInfo_c_ebParcelName\" value=\"Tabbed\"", b.Html);
			foreach (string tab in new[] { "tpgParcelLegal", "tpgAddress", "tpgContacts", "tpgParcelDistricts", "tpgParcelEasements", "tpgParcelLandUses",
				"tpgParcelNotices", "tpgParcelZoning", "tpgHierarchy", "tpgParcelLien", "tpgImperviousArea", "tpgParcelLog", "tpgParcelAttachments" })
			{
				// Each tab event must bring that tab's controls, whose ids start with the tab id
				// and _c_, and must leave no w-result in the page.
				Assert.Contains("id=\"" + tab + "_c_", b.Post("tpnParcelInfo", "", tab, "tab").Html);
				Assert.DoesNotContain("w-result", b.Html);
			}
		}

		[Fact]
		public void UpdateSavesRefusesATakenIdAndAsksBeforeMakingAVersionCurrent()
		{
			m_Site.AddParcel("VWU-1");
			m_Site.AddParcel("VWU-2");
			Browser b = Open("VWU-1").Click("btnSave", "ebParcelName", "Renamed", "ebLot", "12");
			Assert.True(b.Shows("Record saved.") && Count("Parcel WHERE ParcelID='VWU-1' AND ParcelName='Renamed' AND Lot='12'") == 1);
			// The taken ID is refused, so VWU-1 keeps its ID, as the count after it shows.
			b.Click("btnSave", "ebParcelID", "VWU-2");
			Assert.Contains("ebParcelID_msg\">Another parcel already has this parcel ID.", b.Html);
			Assert.Equal(1L, Count("Parcel WHERE ParcelID='VWU-1'"));

			// Once VWU-2 is non-current, its save asks first, and the Yes answer makes it current.
			m_Site.Scalar("UPDATE Parcel SET IsCurrent=0 WHERE ParcelID='VWU-2'");
			b = Open("VWU-2").Click("btnSave");
			Assert.True(b.Shows("This version of the parcel is not the current one."));
			Answer(b, "Yes");
			Assert.Equal(1L, Count("Parcel WHERE ParcelID='VWU-2' AND IsCurrent=1"));
		}

		[Fact]
		public void ACodeChangesInPlaceAndAVersionTakesNoOtherParcelsId()
		{
			int key = m_Site.AddParcel("VWK-1");
			m_Site.AddParcel("VWK-2");
			// Adds a second, non-current version of VWK-1 for the navigation bar to reach.
			m_Site.Scalar("INSERT INTO Parcel (ParcelID, Version, IsCurrent) VALUES ('VWK-1', 2, 0)");
			Browser b = Row(Open("VWK-1", "tpgParcelDistricts"), "gridParcelDistricts", "FromGridRule", "add", "new", "gc_b_District", "D2");
			// Changing row 0's district updates that row instead of adding one, so exactly one SCH
			// row stays under version 1's key.
			Row(b, "gridParcelDistricts", "FromGridRule", "update", "0", "gc_b_District", "SCH");
			Assert.Equal(1L, Count("ParcelDistrict WHERE Parcel=@p0 AND District='SCH'", key));

			// Moves to version 2, saves it with VWK-2's ID and answers Yes to the message box the
			// save raises.
			Answer(b.Post("NavigationBar1", "", "", "next").Click("btnSave", "ebParcelID", "VWK-2"), "Yes");
			// AND binds before OR, so this counts VWK-1 rows whose IsCurrent equals Version-1,
			// plus current VWK-2 rows. Version 1 at IsCurrent 0, version 2 at 1 and one current
			// VWK-2 row give 3.
			string rows = "Parcel WHERE ParcelID='VWK-1' AND IsCurrent=Version-1 OR ParcelID='VWK-2' AND IsCurrent=1";
			Assert.Equal(3L, Count(rows));
			// Saving again with the form as it stands must show the taken-ID message and change no
			// rows.
			Assert.Contains("ebParcelID_msg\">Another parcel already has this parcel ID.", b.Click("btnSave").Html);
			Assert.Equal(3L, Count(rows));
		}

		[Fact]
		public void CreateNewVersionAsksFirstThenShowsTheNewVersion()
		{
			m_Site.AddParcel("VWV-1");
			// The command's rule only asks the question, and nothing is stored until the message
			// box is answered.
			Browser b = Open("VWV-1").Post("cmdCreateNewVersion", "CreateNewVersionRule");
			Assert.True(b.Shows("Create a new version of this parcel?"));
			Answer(b, "No");
			Assert.Equal(1L, Count("Parcel WHERE ParcelID='VWV-1'"));
			Answer(b.Post("cmdCreateNewVersion", "CreateNewVersionRule"), "Yes");
			Assert.True(b.Shows("The new version of the parcel has been created."));
			Assert.Contains("id=\"ebVersion\" name=\"ebVersion\" value=\"2\"", b.Html);
			// Both rows match IsCurrent=Version-1: version 1 now has IsCurrent 0 and version 2 has
			// 1.
			Assert.Equal(2L, Count("Parcel WHERE ParcelID='VWV-1' AND IsCurrent=Version-1"));
		}

		[Fact]
		public void GridTabsAddChangeAndDeleteRowsAndRefuseACircularLink()
		{
			int key = m_Site.AddParcel("VWG-1");
			m_Site.AddParcel("VWG-2");
			int other = m_Site.AddParcel("VWG-3");
			Browser b = Open("VWG-1");
			foreach (string grid in new[] { "tpgParcelDistricts gridParcelDistricts ParcelDistrict gc_b_District D1", "tpgParcelLandUses gridParcelLandUses ParcelLandUse gc_b_LandUseType HOME",
				"tpgParcelZoning gridParcelZones ParcelZone gc_b_Zoning R1", "tpgParcelEasements gridParcelEasements ParcelEasement gc_b_Type UTIL", "tpgParcelNotices gridParcelNotices ParcelNotice gc_b_Type VIOL" })
			{
				// Each entry is tab, grid, table, cell and value, split on spaces. For example,
				// the first adds district D1 on the districts tab and counts the parcel's
				// ParcelDistrict rows.
				string[] p = grid.Split(' ');
				Row(b.Post("tpnParcelInfo", "", p[0], "tab"), p[1], "FromGridRule", "add", "new", p[3], p[4]);
				Assert.Equal(1L, Count(p[2] + " WHERE Parcel=@p0", key));
			}
			// Row and Post return the same Browser, so b is already on the notices tab the loop
			// left open.
			Row(b, "gridParcelNotices", "FromGridRule", "update", "0", "gc_b_Comments", "Weeds");
			Assert.Equal(1L, Count("ParcelNotice WHERE Parcel=@p0 AND Comments='Weeds'", key));
			Row(b, "gridParcelNotices", "FromGridRule", "delete", "0");
			Assert.Equal(0L, Count("ParcelNotice WHERE Parcel=@p0", key));

			// VWG-2 becomes a parent of VWG-1, so adding VWG-1 as its own child closes a loop.
			Row(b.Post("tpnParcelInfo", "", "tpgHierarchy", "tab"), "gridParcelParents", "FromGridRule", "add", "new", "gc_b_ParentParcelID", "VWG-2");
			Row(b, "gridParcelChildren", "FromGridRule", "add", "new", "gc_b_ChildParcelID", "VWG-1");
			Assert.True(b.Shows("Your selection creates a circular reference."));
			// The refused child value must not stay in a grid row beside a Save button.
			Assert.DoesNotContain("value=\"VWG-1\"/></td><td><input type=\"button\" value=\"Save\"", b.Html);
			Row(b, "gridParcelParents", "FromGridRule", "update", "0", "gc_b_ParentParcelID", "VWG-3");
			// The update replaces the parent in place, so the one link now points to VWG-3's key.
			Assert.Equal(1L, Count("ParcelHierarchy WHERE ChildParcel=@p0 AND ParentParcel=@p1", key, other));
			Row(b, "gridParcelParents", "FromGridRule", "delete", "0");
			Assert.Equal(0L, Count("ParcelHierarchy WHERE ChildParcel=@p0 OR ParentParcel=@p0", key));
		}

		[Fact]
		public void AddressesArePickedDeletedAndLinkedFromTheMap()
		{
			int key = m_Site.AddParcel("VWA-1");
			Browser b = Open("VWA-1", "tpgAddress");
			for (int i = 0; i < 2; i++)
				b.Post("gridAddressLinks", "AddressPopupRule", "", "add").Click("btnSearch", "ebStName", "Oak").Click("btnSelect", b.Select("gridAddress", 0));
			Assert.True(b.Shows("The selected address is already associated with this parcel.") && b.Shows("205 E Oak Ave, Springfield, IL 62702"));
			// One link to address 103 shows that the repeated pick stored nothing.
			Assert.Equal(1L, Count("AddressParcelLink WHERE Parcel=@p0 AND Address=103", key));
			Row(b, "gridAddressLinks", "DeleteAddressLinkRule", "delete", "0");
			Assert.Equal(0L, Count("AddressParcelLink WHERE Parcel=@p0", key));

			// Post splits the newline-joined selection into two fields with the same name, so
			// addresses 100 and 101 are both linked.
			b.Post("MapDrawer1", "OnSelectFromMapDrawer", "", "map", "MapDrawer1$sel", "100\n101");
			Assert.Equal(2L, Count("AddressParcelLink WHERE Parcel=@p0", key));
			b.Post("MapDrawer1", "OnRemoveFromMapDrawer", "", "map", "MapDrawer1$sel", "100");
			Assert.Equal(1L, Count("AddressParcelLink WHERE Parcel=@p0 AND Address=101", key));
			// The address list on the page follows the removal made from the map.
			Assert.True(b.Shows("14 N Main St, Springfield") && !b.Shows("12 N Main St, Springfield"));
		}

		[Fact]
		public void ContactsAreAddedEditedAndLookedUp()
		{
			int key = m_Site.AddParcel("VWC-1");
			Browser b = Open("VWC-1", "tpgContacts");
			for (int i = 0; i < 2; i++)
			{
				// Saving with no contact chosen raises a message box, which must be answered with
				// OK before the name search goes on.
				Assert.True(b.Post("gridParcelContactLinks", "AddParcelContactRule", "", "add").Click("btnSave").Shows("No Contact Selected."));
				// The name rule filters the contact popup, so a name other than the one typed is
				// not listed.
				Assert.False(Answer(b, "OK").Post("ebContactName", "ContactPopupRule", "", "rule", "ebContactName", "Jones").Shows("Smith"));
				// On the second pass the same first contact is saved from the same date and
				// refused, which leaves one OWNER link.
				b.Click("btnSelect", b.Select("ContactList", 0)).Click("btnSave", "ebOwnFromDate", "2020-01-01", "Editbox1", "OWNER");
			}
			Assert.True(b.Shows("This contact is already associated with the parcel from that date."));
			Assert.Equal(1L, Count("ParcelContactLink WHERE ParcelKey=@p0 AND ContactKey=101 AND ContactCapacity='OWNER'", key));

			// Row prefixes every cell name, gContactCapacity included, with the grid's id and row
			// 0.
			Row(b, "gridParcelContactLinks", "UpdateParcelContactRule", "update", "0", "gc_b_IsPrimaryOwner", "true", "gc_b_ToDate", "2030-12-31", "gc_b_OwnPercent", "25", "gContactCapacity", "AGENT");
			Assert.Equal(1L, Count("ParcelContactLink WHERE ParcelKey=@p0 AND IsPrimaryOwner=1 AND OwnToDate LIKE '2030-12-31%' AND OwnPercent=25 AND ContactCapacity='AGENT'", key));

			string grid = b.Id("gridParcelContactLinks");
			foreach (string name in new[] { "Garcia", "Jones" })
				b.Post(grid + "!gName", "ContactPopupRule", "", "lookup").Click("btnSearch", "lastName", name).Click("btnSelect", b.Select("ContactList", 0));
			Assert.Contains("name=\"" + grid + "$new$gName\" value=\"Garcia\"", b.Html);
			Assert.True(b.Shows("The selected contact is already associated with this parcel."));
		}

		[Fact]
		public void ImperviousAreasKeepTheirEffectiveDatesApart()
		{
			int key = m_Site.AddParcel("VWI-1");
			Browser b = Open("VWI-1", "tpgImperviousArea");
			foreach (string value in new[] { "100", "200" })
				Row(b, "gdParcelImperviousArea", "OnClickAddParcelImpreviousArea", "add", "new", "gcEfeectiveDate", "2024-01-01", "gcValue", value);
			Assert.True(b.Shows("Another impervious area of this parcel has the same effective date."));
			Assert.Equal(1L, Count("ParcelImperviousArea WHERE Parcel=@p0", key));
			Row(b, "gdParcelImperviousArea", "OnClickEditParcelImpreviousArea", "update", "0", "gcValue", "150");
			Assert.Equal(1L, Count("ParcelImperviousArea WHERE Parcel=@p0 AND ImperviousAreaValue=150", key));
			Row(b, "gdParcelImperviousArea", "OnClickDeleteParcelImpreviousArea", "delete", "0");
			// Deleting row 0 frees the date again, so an add with the same date now succeeds.
			Row(b, "gdParcelImperviousArea", "OnClickAddParcelImpreviousArea", "add", "new", "gcEfeectiveDate", "2024-01-01", "gcValue", "300");
			Assert.Equal(1L, Count("ParcelImperviousArea WHERE Parcel=@p0 AND ImperviousAreaValue=300", key));
			Assert.False(b.Shows("same effective date"));
		}

		[Fact]
		public void LiensAreSavedAndResolvedInTheLienViewer()
		{
			int key = m_Site.AddParcel("VWL-1");
			// Each add event stores a new lien at once, without any cell filled in.
			Browser b = Open("VWL-1", "tpgParcelLien").Post("grdParcelLien", "FromGridRule", "", "add").Post("grdParcelLien", "FromGridRule", "", "add");
			Assert.Equal(2L, Count("ParcelLien WHERE Parcel=@p0", key));
			// Row 1 is filled in here, while the viewer below opens first on row 0, which has no
			// resolution.
			Row(b, "grdParcelLien", "ParcelLienEditRule", "update", "1", "alvtFilingNum", "F-7", "alvtAmount", "12.5", "alvtResolution", "PAID", "alvtResolvedBy", "E101", "alvtResolvedDTTM", "2024-03-04");
			Assert.DoesNotContain("w-result", b.Html);
			Assert.Equal(1L, Count("ParcelLien WHERE Parcel=@p0 AND FilingNumber='F-7' AND Amount=12.5 AND Resolution='PAID'", key));

			b.Post("grdParcelLien", "", "0", "zoom");
			// With no resolution, both the field and the save-resolution button are disabled.
			Assert.Contains("id=\"ebResolution\" name=\"ebResolution\" value=\"\" disabled", b.Html);
			Assert.Contains("'OnClickSaveResolution','','rule')\" disabled", b.Html);
			// Next moves to the lien saved with PAID, whose field can be edited.
			b.Post("nbLienInfoViewer", "", "", "next");
			Assert.Contains("Resolution *</label><input type=\"text\" id=\"ebResolution\" name=\"ebResolution\" value=\"PAID\"/>", b.Html);
			b.Click("btnSave", "ebResolution", "WAIV");
			Assert.Equal(1L, Count("ParcelLien WHERE Parcel=@p0 AND Resolution='WAIV'", key));

			// Closing the viewer returns to the grid, where deleting row 0 leaves one lien.
			Row(b.Post("nbLienInfoViewer", "", "", "close"), "grdParcelLien", "DeleteParcelLienRule", "delete", "0");
			Assert.Equal(1L, Count("ParcelLien WHERE Parcel=@p0", key));
		}
	}
}
