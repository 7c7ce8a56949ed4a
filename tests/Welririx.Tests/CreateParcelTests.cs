/*
 * Drives the Create Parcel screen through a Browser against the shared SiteFixture, then checks
 * the page it lands on and the rows in the database. Form opens each test on the create screen
 * with the ID, name, type and status already filled and the wanted tab showing. Each test then
 * posts grid actions (add, update, delete, lookup) or popup picks, and ends with Save, Close or
 * Add Similar. Count and direct Scalar queries find stored child rows by joining them back to
 * Parcel through ParcelKey. Each test uses its own ID prefix, so its queries never match another
 * test's rows.
 */
using System;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The Create Parcel screen, as a user runs it from the start menu.
	/// </summary>
	[Collection("Site")]
	public class CreateParcelTests
	{
		private readonly SiteFixture m_Site;

		public CreateParcelTests(SiteFixture site)
		{
			m_Site = site;
		}

		/// <summary>
		/// The create form with its ID and required fields filled, showing the given tab.
		/// </summary>
		private Browser Form(string parcelId, string tab)
		{
			// The post switches the tab panel to the given tab and carries the field values as
			// name/value pairs.
			return new Browser(m_Site).Start("create").Post("tpnParcelInfo", "", tab, "tab",
				"ebParcelID", parcelId, "ebParcelName", "Lot " + parcelId, "ebParcelType", "RES", "ebParcelStatus", "ACT");
		}

		private long Count(string table, string parcelColumn, string parcelId)
		{
			// Only the parcel ID is a parameter; the table and column names go straight into the
			// SQL, so they must be literal names from the test. ParcelContactLink joins on
			// ParcelKey, the other tables on Parcel. The cast unboxes the COUNT result, so Scalar
			// must return it as a long.
			return (long)m_Site.Scalar("SELECT COUNT(*) FROM " + table + " t JOIN Parcel p ON p.ParcelKey = t." + parcelColumn + " WHERE p.ParcelID = @p0", parcelId);
		}

		private static void AddAddress(Browser b, int row)
		{
			// Opens the address popup from the links grid, then picks the address at that row of
			// its list and confirms it.
			b.Post("gridAddressLinks", "AddressPopupRule", "", "add");
			b.Click("btnSelect", b.Select("gridAddress", row));
		}

		private static void AddContact(Browser b, int row, string from)
		{
			// Adds a contact through the separate contact screen: the rule fills the contact name
			// from its popup, the own-from date is posted with it, and Save returns to the parcel
			// form.
			b.Post("gridParcelContactLinks", "AddParcelContactRule", "", "add");
			b.Post("ebContactName", "ContactPopupRule", "", "rule", "ebOwnFromDate", from);
			b.Click("btnSelect", b.Select("ContactList", row));
			b.Click("btnSave");
		}

		[Fact]
		public void CreateStoresTheParcelWithItsRows()
		{
			// Puts one row on each tab before Save, so one save has to store the parcel with all
			// four kinds of child rows.
			Browser b = Form("CR-1", "tpgParcelDistricts");
			b.Post("gridParcelDistricts", "FromGridRule", "", "add", b.Id("gridParcelDistricts") + "$new$gc_b_District", "D1");
			b.Post("tpnParcelInfo", "", "tpgParcelLien", "tab");
			string g = b.Id("grdParcelLien");
			b.Post("grdParcelLien", "FromGridRule", "", "add", g + "$new$alvtFilingNum", "F-1");
			// The empty add leaves a second, blank lien at row 1. Row 0 is then updated to F-2/55
			// and row 1 deleted, so exactly one lien should be stored.
			b.Post("grdParcelLien", "FromGridRule", "", "add");
			b.Post("grdParcelLien", "ParcelLienEditRule", "0", "update", g + "$0$alvtFilingNum", "F-2", g + "$0$alvtAmount", "55");
			b.Post("grdParcelLien", "DeleteParcelLienRule", "1", "delete");
			b.Post("tpnParcelInfo", "", "tpgAddress", "tab");
			AddAddress(b, 0);
			b.Post("tpnParcelInfo", "", "tpgContacts", "tab");
			// Unlike AddContact, this adds the contact through the lookup popup raised from the
			// grid's name cell.
			b.Post(b.Id("gridParcelContactLinks") + "!gName", "ContactPopupRule", "", "lookup");
			b.Click("btnSelect", b.Select("ContactList", 0));
			// ebSection is posted with the save click, so it reaches the parcel without a separate
			// post.
			b.Click("btnSave", "ebSection", "12");

			Assert.Contains("ParcelConfirmAndAddAnother.aspx", b.Url);
			Assert.True(b.Shows("Parcel CR-1 has been created."));
			Assert.Equal(1L, m_Site.Scalar("SELECT Version FROM Parcel WHERE ParcelID = 'CR-1' AND ParcelName = 'Lot CR-1' AND Section = '12'"));
			Assert.Equal(new long[] { 1, 1, 1, 1 }, new[] { Count("ParcelDistrict", "Parcel", "CR-1"), Count("ParcelLien", "Parcel", "CR-1"),
				Count("AddressParcelLink", "Parcel", "CR-1"), Count("ParcelContactLink", "ParcelKey", "CR-1") });
			// Checks that the stored lien is the edited one (F-2, amount 55) and not the first
			// value, F-1.
			Assert.Equal("F-2|55", m_Site.Scalar("SELECT l.FilingNumber || '|' || CAST(l.Amount AS INTEGER) FROM ParcelLien l JOIN Parcel p ON p.ParcelKey = l.Parcel WHERE p.ParcelID = 'CR-1'"));
		}

		[Fact]
		public void CreateRefusesATakenIDAndKeepsAFormMissingARequiredField()
		{
			// Stores CR-2 first, so that saving the form hits the taken-ID check.
			m_Site.AddParcel("CR-2", "Taken");
			Browser b = Form("CR-2", "tpgParcelCreateInfo").Click("btnSave");
			Assert.Contains("id=\"ebParcelID_msg\">The parcel ID CR-2 is already taken.", b.Html);
			// Only the row added above exists, so the refused save stored nothing.
			Assert.Equal(1L, m_Site.Scalar("SELECT COUNT(*) FROM Parcel WHERE ParcelID = 'CR-2'"));

			// The same form is reused with a free ID and an emptied name. It must stay on
			// ParcelCreateInfo.aspx with a Required message and store nothing.
			b.Click("btnSave", "ebParcelID", "CR-3", "ebParcelName", "");
			Assert.Contains("ParcelCreateInfo.aspx", b.Url);
			Assert.Contains("ebParcelName_msg\">Required", b.Html);
			Assert.Equal(0L, m_Site.Scalar("SELECT COUNT(*) FROM Parcel WHERE ParcelID = 'CR-3'"));
		}

		[Fact]
		public void AddSimilarClonesThePreviousParcelWithItsRows()
		{
			Browser b = Form("AS-1", "tpgParcelDistricts");
			b.Post("gridParcelDistricts", "FromGridRule", "", "add", b.Id("gridParcelDistricts") + "$new$gc_b_District", "D2");
			// Add Similar, clicked after a successful save, opens a form prefilled from AS-1; only
			// the ID and name are changed before saving again.
			b.Click("btnSave").Click("btnAddSimilar");
			b.Post("tpnParcelInfo", "", "tpgParcelCreateInfo", "tab", "ebParcelID", "AS-2");
			b.Click("btnSave", "ebParcelName", "Second");

			Assert.True(b.Shows("Parcel AS-2 has been created."));
			// RES was never posted for AS-2, so it must have come from AS-1; the same holds for
			// district D2.
			Assert.Equal("Second|RES", m_Site.Scalar("SELECT ParcelName || '|' || ParcelType FROM Parcel WHERE ParcelID = 'AS-2'"));
			Assert.Equal("D2", m_Site.Scalar("SELECT d.District FROM ParcelDistrict d JOIN Parcel p ON p.ParcelKey = d.Parcel WHERE p.ParcelID = 'AS-2'"));
			// The clone leaves the source parcel's district row where it was.
			Assert.Equal(1L, Count("ParcelDistrict", "Parcel", "AS-1"));
		}

		[Fact]
		public void AddressLinksAreKeptInMemoryUntilSave()
		{
			Browser b = Form("AD-1", "tpgAddress");
			AddAddress(b, 0);
			// Picking the same address again is refused with a message instead of adding a second
			// link.
			AddAddress(b, 0);
			Assert.True(b.Shows("This address is already associated with the parcel."));
			AddAddress(b, 3);
			// Deleting row 0 removes the first pick, 12 N Main St, so only the row-3 address stays
			// in the grid.
			b.Post("gridAddressLinks", "DeleteAddressLinkRule", "0", "delete");
			Assert.True(b.Shows("205 E Oak Ave") && !b.Shows("12 N Main St"));

			b.Click("btnSave");
			// The one stored link is to address 103, the address picked at row 3.
			Assert.Equal(103L, m_Site.Scalar("SELECT l.Address FROM AddressParcelLink l JOIN Parcel p ON p.ParcelKey = l.Parcel WHERE p.ParcelID = 'AD-1'"));
			Assert.Equal(1L, Count("AddressParcelLink", "Parcel", "AD-1"));
		}

		[Fact]
		public void ContactsAreAddedThroughTheContactScreenAndThePopupAndEdited()
		{
			Browser b = Form("CO-1", "tpgContacts");
			AddContact(b, 0, "2020-01-01");
			// The same contact with the same from-date is refused as a duplicate.
			AddContact(b, 0, "2020-01-01");
			Assert.True(b.Shows("This contact is already associated with the parcel from that date."));
			b.Post(b.Id("gridParcelContactLinks") + "!gName", "ContactPopupRule", "", "lookup");
			b.Click("btnSelect", b.Select("ContactList", 1));
			string g = b.Id("gridParcelContactLinks");
			// Edits row 1, the contact added through the popup: it sets primary owner, from-date,
			// percent and capacity in one update.
			b.Post("gridParcelContactLinks", "UpdateParcelContactRule", "1", "update", g + "$1$gc_b_IsPrimaryOwner", "true",
				g + "$1$gc_b_FromDate", "2019-05-01", g + "$1$gc_b_OwnPercent", "75", g + "$1$gContactCapacity", "OWNER");

			b.Click("btnSave");
			Assert.Equal(2L, Count("ParcelContactLink", "ParcelKey", "CO-1"));
			// Contact 101 is the one picked at row 1. The boolean is stored as 1, and substr keeps
			// only the date part of OwnFromDate.
			Assert.Equal("1|2019-05-01|75|OWNER", m_Site.Scalar("SELECT l.IsPrimaryOwner || '|' || substr(l.OwnFromDate, 1, 10) || '|' || CAST(l.OwnPercent AS INTEGER) || '|' || l.ContactCapacity"
				+ " FROM ParcelContactLink l JOIN Parcel p ON p.ParcelKey = l.ParcelKey WHERE p.ParcelID = 'CO-1' AND l.ContactKey = 101"));
		}

		[Fact]
		public void GridTabsChangeOnlyTheParcelInMemoryUntilSave()
		{
			// Counts the whole table, so that any row written before Save would show up as a
			// change.
			long before = (long)m_Site.Scalar("SELECT COUNT(*) FROM ParcelDistrict");
			Browser b = Form("GT-1", "tpgParcelDistricts");
			string editor = b.Id("gridParcelDistricts") + "$new$gc_b_District";
			b.Post("gridParcelDistricts", "FromGridRule", "", "add", editor, "D1");
			b.Post("gridParcelDistricts", "FromGridRule", "", "add", editor, "SCH");
			// Deletes row 1, which is SCH, leaving D1 in the grid.
			b.Post("gridParcelDistricts", "FromGridRule", "1", "delete");
			Assert.Equal(before, m_Site.Scalar("SELECT COUNT(*) FROM ParcelDistrict"));

			b.Click("btnSave");
			Assert.Equal("D1", m_Site.Scalar("SELECT group_concat(d.District) FROM ParcelDistrict d JOIN Parcel p ON p.ParcelKey = d.Parcel WHERE p.ParcelID = 'GT-1'"));
		}

		[Fact]
		public void EmployeePopupFillsTheCellItWasRaisedFrom()
		{
			Browser b = Form("EP-1", "tpgParcelLien");
			string g = b.Id("grdParcelLien");
			// Raises the employee lookup from the new lien row's filed-by cell and posts the
			// filing number typed so far along with it.
			b.Post(g + "!alvtFiledBy", "EmployeePopupSearch", "", "lookup", g + "$new$alvtFilingNum", "F-2");
			Assert.True(b.Shows("Assessor"));
			b.Post("EmployeeList", "SelectRule", "1", "select");

			Assert.Contains("ParcelCreateInfo.aspx", b.Url);
			// The pick fills the cell the lookup came from, and the typed filing number is still
			// there after the popup.
			Assert.Equal("E101", b.Value(g + "$new$alvtFiledBy"));
			Assert.Equal("F-2", b.Value(g + "$new$alvtFilingNum"));
		}

		[Fact]
		public void CloseLeavesWithoutStoring()
		{
			Browser b = Form("CL-1", "tpgParcelDistricts");
			b.Post("gridParcelDistricts", "FromGridRule", "", "add", b.Id("gridParcelDistricts") + "$new$gc_b_District", "D1");
			b.Click("btnClose");

			// Close goes back to Default.aspx, and the parcel and its district are never stored.
			Assert.EndsWith("/Default.aspx", b.Url);
			Assert.Equal(0L, m_Site.Scalar("SELECT COUNT(*) FROM Parcel WHERE ParcelID = 'CL-1'"));
		}
	}
}
