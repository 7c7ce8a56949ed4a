/*
 * Parcel contracts: IParcelBase holds the descriptive fields, and IParcel adds versioning,
 * transactions, copying and the link collections on top of them; Parcel implements both.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// The descriptive fields every parcel carries.
	/// </summary>
	public interface IParcelBase
	{
		/// <summary>
		/// Key of one version row; the versions of a parcel share ParcelID instead.
		/// </summary>
		int ParcelKey { get; set; }
		string ParcelID { get; set; }
		string ParcelName { get; set; }
		IComponentCode ParcelType { get; }
		IComponentCode ParcelStatus { get; }
		IComponentCode Area { get; }
		IComponentCode County { get; }
		IComponentCode SubDivisionCode { get; }
		string Section { get; set; }
		string Lot { get; set; }
		string Block { get; set; }
	}

	/// <summary>
	/// One version of a parcel, with its links and child rows.
	/// </summary>
	public interface IParcel : IParcelBase, IComponent
	{
		Result LoadByKey();
		Result RollBackTransaction(string controlId);
		Result UpdateTransaction();
		/// <summary>
		/// Marks this version current and every other row of its ParcelID not current.
		/// </summary>
		Result SetToCurrent();
		bool IsCurrent { get; }
		bool IsEffective { get; }
		int Version { get; set; }
		DateTime ExpireDate { get; set; }
		bool ProcessCollectionsRecursively { set; }
		bool CollectionAutoPage { set; }
		Result Clone(CloningRule rule, out IComponent clone);
		/// <summary>
		/// Adds Version+1 as the current version and makes this one not current.
		/// </summary>
		Result CreateNewVersion(out IParcel newParcel);
		/// <summary>
		/// Unsaved copies named prefix plus a padded suffix, one for each suffix from suffixFrom to
		/// suffixTo.
		/// </summary>
		IParcel[] Generate(string prefix, int suffixFrom, int suffixTo, int width, string fill);
		Result CopyBasicInformation(IParcel source, bool basic, bool legal);
		Result CopyBasicInformation(IParcel source, bool basic, bool legal, bool detail, string childMoniker, string parentProperty);
		IAddressParcelLinkCollection AddressParcelLinks { get; }
		IParcelContactLinkCollection ParcelContactLinks { get; }
		ParcelImperviousAreaCollection ParcelImperviousAreas { get; }
	}
}
