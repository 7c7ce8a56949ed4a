using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// The address links of a parcel. The create screen sets Address and Parcel to the unsaved
	/// key 1 on a collection made on its own; such a collection has no parent, so they are not
	/// kept.
	/// </summary>
	public class AddressParcelLinkCollection : ComponentCollection<IAddressParcelLink>, IAddressParcelLinkCollection
	{
		public int Address { set { } }
		public int Parcel { set { } }
	}

	/// <summary>
	/// The contact links of a parcel; ContactKey and ParcelKey are set like the address links'.
	/// </summary>
	public class ParcelContactLinkCollection : ComponentCollection<IParcelContactLink>, IParcelContactLinkCollection
	{
		public int ContactKey { set { } }
		public int ParcelKey { set { } }
	}

	public class ParcelHierarchyCollection : ComponentCollection<IParcelHierarchy>, IParcelHierarchyCollection { }
	public class ParcelDistrictCollection : ComponentCollection<IParcelDistrict>, IParcelDistrictCollection { }
	public class ParcelZoneCollection : ComponentCollection<IParcelZone>, IParcelZoneCollection { }
	public class ParcelNoticeCollection : ComponentCollection<IParcelNotice>, IParcelNoticeCollection { }
	public class ParcelLandUseCollection : ComponentCollection<IParcelLandUse>, IParcelLandUseCollection { }
	public class ParcelEasementCollection : ComponentCollection<IParcelEasement>, IParcelEasementCollection { }
	public class ParcelLogCollection : ComponentCollection<IParcelLog>, IParcelLogCollection { }
	public class ParcelImperviousAreaCollection : ComponentCollection<IParcelImperviousArea> { }
}
