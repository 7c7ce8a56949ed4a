using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// A district the parcel lies in.
	/// </summary>
	public class ParcelDistrict : Component, IParcelDistrict
	{
		[Key]
		public int ParcelDistrictKey { get; set; }
		public IParcel Parcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
		public IComponentCode District { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
	}
}
