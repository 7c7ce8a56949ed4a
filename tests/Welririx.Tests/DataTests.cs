using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Property;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// The rules of the components and the store, each test on a fresh database made from
	/// schema.sql and seed.sql.
	/// </summary>
	[Collection("Database")]
	public class DataTests : IDisposable
	{
		public DataTests()
		{
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(dir, "web/App_Data/schema.sql")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			DataProvider.ScriptFolder = Path.Combine(dir, "web/App_Data");
			DataProvider.DatabasePath = Path.Combine(Path.GetTempPath(), "welririx-data-" + Guid.NewGuid().ToString("N") + ".db");
		}

		public void Dispose()
		{
			DataProvider.Current.Rollback();
			File.Delete(DataProvider.DatabasePath);
		}

		private static Parcel NewParcel(string id, string type = "RES")
		{
			Parcel parcel = ServerApplication.NewComponent<IParcel>() as Parcel;
			parcel.ParcelID = id;
			parcel.Version = 1;
			parcel.ParcelType.Code = type;
			return parcel;
		}

		private static DataTable Search(params DBOperative[] where)
		{
			DBOperativeCollection select = new DBOperativeCollection { new IDOperativeByCommonID("Property", "Parcel.ParcelID") };
			DBOperativeCollection terms = new DBOperativeCollection();
			terms.AddRange(where);
			DataSetPager pager;
			Result result = DataSetPager.Search(select, terms, out pager);
			Assert.True(result.IsSuccess, result.Message);
			return pager.Tables[0];
		}

		private static string[] IDs(DataTable table)
		{
			return table.Rows.Cast<DataRow>().Select(row => (string)row["Parcel.ParcelID"]).OrderBy(id => id).ToArray();
		}

		[Fact]
		public void DuplicateParcelIdFailsAndItsRollbackKeepsNothing()
		{
			DataProvider provider = User.Current.GetProvider();
			provider.BeginTransaction();
			Assert.True(ParcelApplet_Util.AddTransaction(NewParcel("DUP-1")).IsSuccess);
			Result duplicate = ParcelApplet_Util.AddTransaction(NewParcel("DUP-1"));
			provider.Commit();

			Assert.True(duplicate.HasFailed);
			Assert.Equal(6011L, duplicate.Code);
			Assert.True(NewParcel("DUP-1").LoadByID().IsNoDataFound);
			ParcelLien lien = new ParcelLien();
			Assert.Equal(6007L, lien.Add().Code);
		}

		[Fact]
		public void NewVersionBecomesTheCurrentOneWithCopiesOfTheChildRows()
		{
			Parcel first = NewParcel("VER-1");
			first.ProcessCollectionsRecursively = true;
			first.ParcelDistricts.NewChild().SetProperty("District.Code", "D1");
			Assert.True(first.Add().IsSuccess);

			IParcel second;
			Assert.True(first.CreateNewVersion(out second).IsSuccess);
			Parcel current = NewParcel("VER-1");
			current.Version = 0;
			Assert.True(current.LoadByID().IsSuccess);
			Parcel old = NewParcel("VER-1");
			Assert.True(old.LoadByID().IsSuccess);

			Assert.Equal(2, current.Version);
			Assert.Equal(second.ParcelKey, current.ParcelKey);
			Assert.True(current.IsCurrent);
			Assert.False(old.IsCurrent);
			Assert.Equal("D1", current.ParcelDistricts.Cast<ParcelDistrict>().Single().District.Code);
			Assert.Single(old.ParcelDistricts.Cast<IComponent>());
			Assert.True(old.SetToCurrent().IsSuccess);
			current.Version = 0;
			current.LoadByID();
			Assert.Equal(1, current.Version);
		}

		[Fact]
		public void GenerateMakesUnsavedCopiesWithPaddedIds()
		{
			Parcel template = NewParcel("", "COM");
			IParcel[] parcels = template.Generate("LOT-", 8, 10, 3, "0");

			Assert.Equal(new[] { "LOT-008", "LOT-009", "LOT-010" }, parcels.Select(p => p.ParcelID).ToArray());
			Assert.All(parcels, p => Assert.False(p.IsLoaded));
			Assert.All(parcels, p => Assert.Equal("COM", p.ParcelType.Code));
		}

		[Fact]
		public void CopyBasicInformationCopiesBasicAndLegalFieldsApart()
		{
			Parcel source = NewParcel("SRC", "AGR");
			source.ParcelName = "Farm";
			source.Section = "12";
			source.SubDivisionCode.Code = "OAK";

			Parcel basic = NewParcel("B");
			basic.CopyBasicInformation(source, true, false);
			Parcel legal = NewParcel("L");
			legal.CopyBasicInformation(source, false, true);

			Assert.Equal(new object[] { "Farm", "AGR", "", "" }, new object[] { basic.ParcelName, basic.ParcelType.Code, basic.Section, basic.SubDivisionCode.Code });
			Assert.Equal(new object[] { "", "RES", "12", "OAK" }, new object[] { legal.ParcelName, legal.ParcelType.Code, legal.Section, legal.SubDivisionCode.Code });
		}

		[Fact]
		public void CreateScreenKeepsLinksInMemoryUntilTheParcelIsAdded()
		{
			Parcel parcel = NewParcel("NEW-1");
			parcel.ParcelKey = 1;
			parcel.ProcessCollectionsRecursively = true;
			IAddressParcelLink link = ServerApplication.NewComponent<IAddressParcelLink>();
			link.Address.AddressKey = 100;
			parcel.AddressParcelLinks.Add(link);
			Assert.Equal(1, parcel.AddressParcelLinks.Count);

			Assert.True(parcel.Add().IsSuccess);
			Assert.True(parcel.ParcelKey >= 100);
			IAddressParcelLink stored = ServerApplication.NewComponent<IAddressParcelLink>();
			stored.Address.AddressKey = 100;
			stored.Parcel.ParcelKey = parcel.ParcelKey;
			Assert.False(stored.LoadByKey().IsNoDataFound);
			Assert.Equal("12 N Main St, Springfield, IL 62701", stored.Address.StringRepresentation);
			stored.Address.AddressKey = 101;
			Assert.True(stored.LoadByKey().IsNoDataFound);
		}

		[Fact]
		public void ReferencesStoreTheirKeyAndLoadOnFirstUse()
		{
			Parcel parcel = NewParcel("REF-1");
			Assert.True(parcel.Add().IsSuccess);
			IParcelContactLink link = (IParcelContactLink)Activator.CreateInstance(typeof(Component).Assembly.GetType("Welririx.Property.ParcelContactLink"));
			link.ParcelKey = parcel;
			link.ContactKey.ContactKey = 101;
			Assert.True(link.LoadByKey().IsNoDataFound);
			Assert.True(link.SetProperty("OwnPercent", "50.5").IsSuccess);
			Assert.True(link.Add().IsSuccess);

			ParcelLien lien = new ParcelLien();
			lien.Parcel.ParcelKey = parcel.ParcelKey;
			lien.FilingType.Code = "TAX";
			lien.FiledBy.EmployeeID = "E100";
			Assert.True(lien.Add().IsSuccess);
			lien.FilingType.Code = "MECH";
			Assert.True(lien.Update().IsSuccess);

			Parcel stored = new Parcel();
			Assert.True(stored.LoadByPrimaryKey(parcel.ParcelKey).IsSuccess);
			IParcelContactLink storedLink = stored.ParcelContactLinks[0];
			Assert.Equal("Jones", storedLink.GetProperty("ContactKey.Identity.LastName"));
			Assert.Equal(50.5, storedLink.GetProperty("OwnPercent"));
			ParcelLien storedLien = (ParcelLien)stored.ParcelLiens.Single();
			Assert.Equal("Mechanic's Lien", storedLien.GetProperty("FilingType.Description"));
			Assert.Equal("Clerk", storedLien.FiledBy.LastName);
			Assert.Equal("", storedLien.ResolvedBy.EmployeeID);
		}

		[Fact]
		public void CloneCopiesTheNamedCollectionsAndCallsTheHandlers()
		{
			Parcel parent = NewParcel("PAR-1"), original = NewParcel("ORG-1");
			original.ProcessCollectionsRecursively = true;
			original.ParcelZones.NewChild().SetProperty("Zoning.Code", "R1");
			original.ParcelNotices.NewChild().SetProperty("Type.Code", "VIOL");
			parent.Add();
			original.Add();
			new ParcelHierarchy { ParentParcel = parent, ChildParcel = original }.Add();
			original.ParcelID = "ORG-2";

			CloningRule rule = new CloningRule(typeof(Parcel).FullName);
			ArrayList handled = new ArrayList();
			rule.AddChildCloningRule(new CloningRule("ParcelZones"));
			rule.AddChildCloningRule(new CloningRule("ParcelDeeds"));
			rule.AddChildCloningRule(new CloningRule("ParcelParents", (o, record, clone) => Result.Success, handled));
			IComponent copy;
			Assert.True(original.Clone(rule, out copy).IsSuccess);

			Parcel stored = NewParcel("ORG-2");
			Assert.True(stored.LoadByID().IsSuccess);
			Assert.Equal("R1", ((ParcelZone)stored.ParcelZones.Single()).Zoning.Code);
			Assert.Empty(stored.ParcelNotices.Cast<IComponent>());
			Assert.Equal("PAR-1", ((IParcelHierarchy)stored.ParcelParents.Single()).ParentParcel.ParcelID);
			Assert.Single(handled);
		}

		/// <summary>
		/// A hierarchy row naming the parcel itself is refused: as a parent with a warning, as a
		/// child with an error; nothing is stored either way.
		/// </summary>
		[Fact]
		public void HierarchyRowPointingAtItsOwnParcelIsRefused()
		{
			Parcel parcel = NewParcel("LOOP-1");
			Assert.True(parcel.Add().IsSuccess);
			Result parent = ParcelApplet_Util.FromGrid(parcel, HierarchyRow("Parcel.ParcelParents", "ParentParcel.ParcelID", "LOOP-1"), true);
			Result child = ParcelApplet_Util.FromGrid(parcel, HierarchyRow("Parcel.ParcelChildren", "ChildParcel.ParcelID", "LOOP-1"), true);

			Assert.Equal(ResultSeverity.Warning, parent.Severity);
			Assert.True(child.HasFailed);
			Assert.Equal(999L, child.Code);
			DataTable rows;
			DataProvider.Current.Query("SELECT * FROM ParcelHierarchy", new object[0], out rows);
			Assert.Equal(0, rows.Rows.Count);
		}

		private static Welririx.UI.Web.Controls.GridState HierarchyRow(string bind, string columnBind, string parcelId)
		{
			Welririx.UI.Web.Controls.GridState state = new Welririx.UI.Web.Controls.GridState { Bind = bind, Columns = new Welririx.UI.Web.Controls.GridState.GridColumnCollection() };
			state.Columns.Add(new Welririx.UI.Web.Controls.GridColumn { ID = "gc_b_Parcel", Bind = columnBind });
			state.AddedRows.Add(state.NewRow(null, column => parcelId));
			return state;
		}

		[Fact]
		public void SearchThroughACollectionWithLikeAndTheExpiryNest()
		{
			string[] ids = { "S-1", "S-2", "S-3" };
			DateTime[] expiry = { DateTime.MinValue, DateTime.Today.AddDays(-1), DateTime.Today.AddDays(1) };
			for (int i = 0; i < ids.Length; i++)
			{
				Parcel parcel = NewParcel(ids[i]);
				parcel.ExpireDate = expiry[i];
				parcel.ProcessCollectionsRecursively = true;
				parcel.ParcelDistricts.NewChild().SetProperty("District.Code", i == 0 ? "D1" : "SCH");
				parcel.AddressParcelLinks.NewChild().SetProperty("Address.AddressKey", i == 1 ? 100 : 103);
				Assert.True(parcel.Add().IsSuccess);
			}

			Assert.Equal(new[] { "S-1" }, IDs(Search(new IDOperativeByCommonID("Property", "Parcel.ParcelDistricts.District.Code", ComparisonOperator.Like, "D_"))));
			Assert.Equal(new[] { "S-2", "S-3" }, IDs(Search(new IDOperativeByCommonID("Property", "Parcel.ParcelDistricts.District.Code", ComparisonOperator.Like, "S_H"))));
			Assert.Equal(new[] { "S-1", "S-3" }, IDs(Search(new IDOperativeByCommonID("Property", "Parcel.AddressParcelLinks.Address.StreetName", ComparisonOperator.Like, "O_k"),
				new IDOperativeByCommonID("Property", "Parcel.ParcelType.Code", ComparisonOperator.Equals, "RES"))));

			DBOperativeCollection expired = new DBOperativeCollection
			{
				new IDOperativeByCommonID("Property", "Parcel.ExpireDate", ComparisonOperator.IsNull, "null"),
				new IDOperativeByCommonID("Property", "Parcel.ExpireDate", ComparisonOperator.GreaterThanOrEqualTo, ServerApplication.GetDateNow())
			};
			Assert.Equal(new[] { "S-1", "S-3" }, IDs(Search(new IDOpNestCollection(expired, Concatinator.Or, Concatinator.And))));
			Assert.Equal(new[] { "S-3" }, IDs(Search(new IDOperativeByCommonID("Property", "Parcel.ParcelID", ComparisonOperator.Contains, "3"),
				new IDOpNestCollection(expired, Concatinator.Or, Concatinator.None))));
		}
	}
}
