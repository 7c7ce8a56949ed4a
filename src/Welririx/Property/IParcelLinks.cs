/*
 * Contracts for the rows linked to a parcel: address and contact links with their collections, the
 * parent-child hierarchy, liens, impervious areas, and marker interfaces for districts, zones,
 * notices, land uses, easements and logs. The link collections expose write-only keys that
 * AddressParcelLinkCollection and ParcelContactLinkCollection accept and drop.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Property
{
	/// <summary>
	/// The Address and Parcel pair is the link's key.
	/// </summary>
	public interface IAddressParcelLink : IComponent
	{
		IAddress Address { get; set; }
		IParcel Parcel { get; set; }
		Result LoadByKey();
		Result SetDefaultValues();
	}

	public interface IAddressParcelLinkCollection : IComponent, IComponentCollection
	{
		/// <summary>
		/// Write-only; the implementation discards the value, so setting it has no effect.
		/// </summary>
		int Address { set; }
		int Parcel { set; }
		int Count { get; }
		IAddressParcelLink this[int index] { get; }
		Result RemoveAt(int index);
		Result Add(IAddressParcelLink link);
	}

	public interface IParcelContactLink : IComponent
	{
		/// <summary>
		/// Named ParcelKey but holds the parcel itself; the implementation's LoadByKey reads its
		/// ParcelKey.
		/// </summary>
		IParcel ParcelKey { get; set; }
		IContact ContactKey { get; set; }
		object LinkKey { get; }
		/// <summary>
		/// The contact key and the from-date as yyyy-MM-dd, joined by a slash; tells links apart
		/// before they have a LinkKey.
		/// </summary>
		string CompositeKey { get; }
		bool IsPrimaryOwner { set; }
		DateTime OwnFromDate { get; set; }
		DateTime OwnToDate { set; }
		double OwnPercent { set; }
		IContactCapacityCode ContactCapacity { set; }
		/// <summary>
		/// Without a LinkKey, loads by parcel and contact instead.
		/// </summary>
		Result LoadByKey();
	}

	public interface IParcelContactLinkCollection : IComponent, IComponentCollection
	{
		int ContactKey { set; }
		int ParcelKey { set; }
		int Count { get; }
		IParcelContactLink this[int index] { get; }
		Result RemoveAt(int index);
		Result Add(IParcelContactLink link);
	}

	public interface IContactCapacityCode
	{
		string Code { set; }
	}

	public interface IParcelHierarchy : IComponent
	{
		/// <summary>
		/// A parcel's links where it is ParentParcel are its children; those where it is
		/// ChildParcel are its parents.
		/// </summary>
		IParcel ParentParcel { get; set; }
		IParcel ChildParcel { get; set; }
	}

	public interface IParcelLien : IComponent
	{
		int LienKey { get; set; }
		Result LoadByKey();
		IComponentCode Resolution { get; }
		Employee ResolvedBy { get; }
		DateTime ResolvedDateTime { get; set; }
		IComponentCode FilingStatus { get; }
		IComponentCode FilingType { get; }
		Employee FiledBy { get; }
		string FilingNumber { set; }
		string FiledLocation { set; }
		DateTime FiledDateTime { set; }
		decimal Amount { set; }
		string Grantee { set; }
		string Grantor { set; }
		DateTime UpdatedDateTime { set; }
		string HoldNumber { set; }
		string ServiceAuthorizedBy { set; }
		string Comments { set; }
		/// <summary>
		/// ParcelLien returns an error result here every time, without changing the lien.
		/// </summary>
		Result ResolveLienOutOfBilling();
	}

	public interface IParcelImperviousArea : IComponent
	{
		DateTime EffectiveDate { get; set; }
		int ImperviousAreaValue { set; }
		IParcel Parcel { get; }
		int ParcelImperviousAreaKey { set; }
		Result LoadByKey();
		/// <summary>
		/// Each of these runs its add, update or delete inside a transaction in
		/// ParcelImperviousArea.
		/// </summary>
		Result AddParcelImperviousArea();
		Result UpdateParcelImperviousArea();
		Result DeleteParcelImperviousArea();
	}

	public interface IParcelDistrict : IComponent { }
	public interface IParcelZone : IComponent { }
	public interface IParcelNotice : IComponent { }
	public interface IParcelLandUse : IComponent { }
	public interface IParcelEasement : IComponent { }
	public interface IParcelLog : IComponent { }

	public interface IParcelHierarchyCollection : IComponentCollection { }
	public interface IParcelEasementCollection : IComponentCollection { }
	public interface IParcelLogCollection : IComponentCollection { }
	public interface IParcelNoticeCollection : IComponentCollection { }
	public interface IParcelDistrictCollection : IComponentCollection { }
	public interface IParcelLandUseCollection : IComponentCollection { }
	public interface IParcelZoneCollection : IComponentCollection { }
}
