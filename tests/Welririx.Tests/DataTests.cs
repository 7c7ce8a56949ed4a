/*
 * Tests the parcel components and the data provider directly, without the web site. The
 * constructor finds web/App_Data by climbing from the test binaries' folder and points
 * DataProvider at a new database file in the temp folder. Dispose rolls back and deletes that
 * file. NewParcel builds an unsaved version-1 parcel of type RES through
 * ServerApplication.NewComponent. The tests cover a duplicate ID inside a transaction, new
 * versions, cloning by rules, and hierarchy rows that point at their own parcel.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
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
			// Climbs one folder at a time until it finds the folder holding
			// web/App_Data/schema.sql. TrimEnd makes each step go up a level even when the path
			// ends with a slash.
			while (!File.Exists(Path.Combine(dir, "web/App_Data/schema.sql")))
				dir = Path.GetDirectoryName(dir.TrimEnd('/'));
			DataProvider.ScriptFolder = Path.Combine(dir, "web/App_Data");
			// The "N" format gives 32 hex digits with no hyphens, so each test instance gets its
			// own database file name.
			DataProvider.DatabasePath = Path.Combine(Path.GetTempPath(), "welririx-data-" + Guid.NewGuid().ToString("N") + ".db");
		}

		public void Dispose()
		{
			DataProvider.Current.Rollback();
			File.Delete(DataProvider.DatabasePath);
		}

		private static Parcel NewParcel(string id)
		{
			Parcel parcel = ServerApplication.NewComponent<IParcel>() as Parcel;
			parcel.ParcelID = id;
			// With Version 1, LoadByID reads version 1. The versioning test sets Version to 0 to
			// read whichever version is current.
			parcel.Version = 1;
			parcel.ParcelType.Code = "RES";
			return parcel;
		}

		[Fact]
		public void DuplicateParcelIdFailsAndItsRollbackKeepsNothing()
		{
			DataProvider provider = User.Current.GetProvider();
			provider.BeginTransaction();
			// Both adds run in one transaction. The second add uses the same ID and fails with
			// code 6011.
			Assert.True(ParcelApplet_Util.AddTransaction(NewParcel("DUP-1")).IsSuccess);
			Result duplicate = ParcelApplet_Util.AddTransaction(NewParcel("DUP-1"));
			provider.Commit();

			Assert.True(duplicate.HasFailed);
			Assert.Equal(6011L, duplicate.Code);
			// The first add succeeded, yet after Commit nothing can be loaded, so the failed add
			// undid the whole transaction.
			Assert.True(NewParcel("DUP-1").LoadByID().IsNoDataFound);
			ParcelLien lien = new ParcelLien();
			// A lien that has no parcel set is refused with code 6007.
			Assert.Equal(6007L, lien.Add().Code);
		}

		[Fact]
		public void NewVersionBecomesTheCurrentOneWithCopiesOfTheChildRows()
		{
			Parcel first = NewParcel("VER-1");
			// Without this flag, Add would store the parcel but not the district row made on the
			// next line.
			first.ProcessCollectionsRecursively = true;
			first.ParcelDistricts.NewChild().SetProperty("District.Code", "D1");
			Assert.True(first.Add().IsSuccess);

			IParcel second;
			// After the new version is made, the parcel with Version 0 loads as version 2 and is
			// current. Version 1 is no longer current but keeps its own copy of the district row.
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
			// Making version 1 current again means that loading with Version 0 returns version 1.
			Assert.True(old.SetToCurrent().IsSuccess);
			current.Version = 0;
			current.LoadByID();
			Assert.Equal(1, current.Version);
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
			// The ID is changed after storing, so the clone is stored as ORG-2 and the original
			// stays ORG-1.
			original.ParcelID = "ORG-2";

			// The root rule is named after the component type, and each child rule names a
			// collection to copy. ParcelNotices has no rule, so the clone gets no notices.
			CloningRule rule = new CloningRule(typeof(Parcel).FullName);
			ArrayList handled = new ArrayList();
			rule.AddChildCloningRule(new CloningRule("ParcelZones"));
			rule.AddChildCloningRule(new CloningRule("ParcelDeeds"));
			// This rule's handler returns Success, and handled receives one entry per record it
			// handles; with one parent link, that is one entry.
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

			Assert.False(parent.IsSuccess || parent.HasFailed);
			Assert.True(child.HasFailed);
			// The self-pointing child row fails with code 999.
			Assert.Equal(999L, child.Code);
			DataTable rows;
			DataProvider.Current.Query("SELECT * FROM ParcelHierarchy", new object[0], out rows);
			Assert.Equal(0, rows.Rows.Count);
		}

		/// <summary>
		/// Builds a grid state with one added row whose single column binds to columnBind. The
		/// lambda gives every column the same parcel ID.
		/// </summary>
		private static Welririx.UI.Web.Controls.GridState HierarchyRow(string bind, string columnBind, string parcelId)
		{
			Welririx.UI.Web.Controls.GridState state = new Welririx.UI.Web.Controls.GridState { Bind = bind, Columns = new Welririx.UI.Web.Controls.GridState.GridColumnCollection() };
			state.Columns.Add(new Welririx.UI.Web.Controls.GridColumn { ID = "gc_b_Parcel", Bind = columnBind });
			state.AddedRows.Add(state.NewRow(null, column => parcelId));
			return state;
		}
	}
}
