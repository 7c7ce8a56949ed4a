using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// A use of the parcel's land.
	/// </summary>
	public class ParcelLandUse : Component, IParcelLandUse
	{
		[Key]
		public int ParcelLandUseKey { get; set; }
		public IParcel Parcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
		public IComponentCode LandUseType { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
	}
}
