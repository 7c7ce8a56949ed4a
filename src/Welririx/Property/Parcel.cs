using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// One version of a parcel. The versions of a parcel share its ParcelID; one of them is the
	/// current one.
	/// </summary>
	public class Parcel : Component, IParcel
	{
		#region Fields
		private static readonly string[] m_BASIC = { "ParcelName", "ParcelType", "ParcelStatus", "Area", "County" };
		private static readonly string[] m_LEGAL = { "Section", "Lot", "Block", "Township", "Range", "MapNumber", "AtlasPage", "SubDivision", "SubDivisionCode" };
		#endregion

		#region Columns
		[Key]
		public int ParcelKey { get; set; }
		public string ParcelID { get; set; }
		public int Version { get; set; }
		public bool IsCurrent { get; set; }
		public DateTime ExpireDate { get; set; }
		public string ParcelName { get; set; }
		public IComponentCode ParcelType { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public IComponentCode ParcelStatus { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public IComponentCode Area { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public IComponentCode SubDivisionCode { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public string Section { get; set; }
		public IComponentCode County { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public string Lot { get; set; }
		public string Block { get; set; }
		public string Township { get; set; }
		public string MapNumber { get; set; }
		public string Range { get; set; }
		public string AtlasPage { get; set; }
		public string LotSize { get; set; }
		public string LotUnitOfMeasure { get; set; }
		public string LotShape { get; set; }
		public string LotDepth { get; set; }
		public string LotFrontage { get; set; }
		public string PlanMedia { get; set; }
		public string LandPriceType { get; set; }
		public string CommonElement { get; set; }
		public string SubDivision { get; set; }
		public string PropertyNotes { get; set; }
		#endregion

		#region Collections
		public IAddressParcelLinkCollection AddressParcelLinks { get { return Coll<AddressParcelLinkCollection>(); } }
		public IParcelContactLinkCollection ParcelContactLinks { get { return Coll<ParcelContactLinkCollection>(); } }
		public ParcelDistrictCollection ParcelDistricts { get { return Coll<ParcelDistrictCollection>(); } }
		public ParcelEasementCollection ParcelEasements { get { return Coll<ParcelEasementCollection>(); } }
		public ParcelLandUseCollection ParcelLandUses { get { return Coll<ParcelLandUseCollection>(); } }
		public ComponentCollection<IParcelLien> ParcelLiens { get { return Coll<ComponentCollection<IParcelLien>>(); } }
		public ParcelNoticeCollection ParcelNotices { get { return Coll<ParcelNoticeCollection>(); } }
		public ParcelZoneCollection ParcelZones { get { return Coll<ParcelZoneCollection>(); } }
		public ParcelImperviousAreaCollection ParcelImperviousAreas { get { return Coll<ParcelImperviousAreaCollection>(); } }
		public ComponentCollection<ParcelAttachment> ParcelAttachments { get { return Coll<ComponentCollection<ParcelAttachment>>(); } }
		public ParcelLogCollection ParcelLogs { get { return Coll<ParcelLogCollection>(); } }
		public ComponentCollection<Property_Parcel> Property_Parcels { get { return Coll<ComponentCollection<Property_Parcel>>(); } }
		public ParcelHierarchyCollection ParcelChildren { get { return Coll<ParcelHierarchyCollection>("ParentParcel"); } }
		public ParcelHierarchyCollection ParcelParents { get { return Coll<ParcelHierarchyCollection>("ChildParcel"); } }
		#endregion

		#region Properties
		/// <summary>
		/// Not expired: no expiry date, or one not before today.
		/// </summary>
		public bool IsEffective
		{
			get { return IsNullRecValue(ExpireDate) || ExpireDate >= ServerApplication.GetDateNow(); }
		}
		#endregion

		#region Methods
		/// <summary>
		/// A new parcel is the current version.
		/// </summary>
		public override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			IsCurrent = true;
			return result;
		}

		/// <summary>
		/// Loads the given Version of the ParcelID; Version 0 loads the current version (or the
		/// latest when none is current).
		/// </summary>
		public override Result LoadByID()
		{
			if (Version == 0)
				return LoadWhere("ParcelID=@p0 ORDER BY IsCurrent DESC, Version DESC", ParcelID);
			return LoadWhere("ParcelID=@p0 AND Version=@p1", ParcelID, Version);
		}

		/// <summary>
		/// A parcel added without a version is its version 1, so that a ParcelID already stored
		/// is refused as a duplicate (6011).
		/// </summary>
		public override Result Add()
		{
			if (Version == 0)
				Version = 1;
			return base.Add();
		}

		/// <summary>
		/// A ParcelID held by the rows of another parcel (rows whose ParcelID is not the one this
		/// row has stored) is refused as a duplicate (6011).
		/// </summary>
		public override Result Update()
		{
			DataTable table;
			Result result = Query(Map, "ParcelID=@p0 AND ParcelID<>(SELECT ParcelID FROM Parcel WHERE ParcelKey=@p1)", new object[] { ParcelID, ParcelKey }, out table);
			if (result.IsSuccess && table.Rows.Count > 0)
				return new Result(this, Welririx.Core.Data.DataProvider.m_DUPLICATE, ResultSeverity.Error, "Another parcel already has the ParcelID " + ParcelID + ".");
			return result.IsSuccess ? base.Update() : result;
		}

		public Result UpdateTransaction()
		{
			return InTransaction(Update);
		}

		/// <summary>
		/// Rolls back the transaction that failed on the named control.
		/// </summary>
		public Result RollBackTransaction(string controlId)
		{
			return RollBackTransaction();
		}

		/// <summary>
		/// Makes this version the current one of its parcel (the rows of the ParcelID it has
		/// stored), and saves nothing else of it.
		/// </summary>
		public Result SetToCurrent()
		{
			IsCurrent = true;
			return Execute("UPDATE Parcel SET IsCurrent=(ParcelKey=@p0) WHERE ParcelID=(SELECT ParcelID FROM Parcel WHERE ParcelKey=@p0)", ParcelKey);
		}

		/// <summary>
		/// Adds a copy of this parcel, under the same ParcelID as Version+1 and the current
		/// version, with copies of this parcel's child rows; this parcel stops being current.
		/// </summary>
		public Result CreateNewVersion(out IParcel newParcel)
		{
			Parcel parcel = new Parcel();
			newParcel = parcel;
			CopyTo(parcel, null);
			parcel.Version = Version + 1;
			parcel.IsCurrent = true;
			parcel.ProcessCollectionsRecursively = true;
			return InTransaction(() =>
			{
				IsCurrent = false;
				return Update() + CopyCollections(parcel, null) + parcel.Add();
			});
		}

		/// <summary>
		/// Adds a copy of this parcel (with its ParcelID as it is now) and of the child rows of
		/// the collections the rule names.
		/// </summary>
		public Result Clone(CloningRule rule, out IComponent clone)
		{
			Parcel parcel = new Parcel();
			clone = parcel;
			CopyTo(parcel, null);
			parcel.ProcessCollectionsRecursively = true;
			Result result = CopyCollections(parcel, rule);
			return result.IsSuccess ? result + parcel.Add() : result;
		}

		/// <summary>
		/// Unsaved copies of this parcel whose ParcelIDs are prefix followed by each suffix from
		/// suffixFrom to suffixTo, padded on the left to width with fill.
		/// </summary>
		public IParcel[] Generate(string prefix, int suffixFrom, int suffixTo, int width, string fill)
		{
			List<IParcel> parcels = new List<IParcel>();
			for (int suffix = suffixFrom; suffix <= suffixTo; suffix++)
			{
				Parcel parcel = new Parcel();
				CopyTo(parcel, null);
				// With no fill character the suffix is padded with zeros.
				parcel.ParcelID = prefix + suffix.ToString().PadLeft(width, (fill + "0")[0]);
				parcels.Add(parcel);
			}
			return parcels.ToArray();
		}

		/// <summary>
		/// Copies the basic fields (name, type, status, area, county) and/or the legal ones
		/// (section, lot, block, township, range, map number, atlas page, subdivision).
		/// </summary>
		public Result CopyBasicInformation(IParcel source, bool basic, bool legal)
		{
			Parcel from = (Parcel)source;
			foreach (string name in (basic ? m_BASIC : new string[0]).Concat(legal ? m_LEGAL : new string[0]))
				from.CopyValue(Map.Find(name), this);
			return Result.Success;
		}

		/// <summary>
		/// With detail, also copies the source's agency extension component (childMoniker, which
		/// points at its parcel through parentProperty) to this parcel's, saved when this parcel
		/// is.
		/// </summary>
		public Result CopyBasicInformation(IParcel source, bool basic, bool legal, bool detail, string childMoniker, string parentProperty)
		{
			Result result = CopyBasicInformation(source, basic, legal);
			if (detail)
			{
				IEnhancedComponent from = null, to = null;
				result += ServerApplication.LoadPersonalizedComponent(childMoniker, source, ref from);
				result += ServerApplication.LoadPersonalizedComponent(childMoniker, this, ref to);
				if (result.IsSuccess && from.IsLoaded)
				{
					((Component)from).CopyTo((Component)to, parentProperty);
					result += !IsLoaded ? Result.Success : to.IsLoaded ? to.Update() : to.Add();
				}
			}
			return result;
		}
		#endregion
	}
}
