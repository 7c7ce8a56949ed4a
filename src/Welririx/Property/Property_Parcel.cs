using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// Links a real estate property to a parcel; the pair is the key.
	/// </summary>
	public class Property_Parcel : Component
	{
		[Key]
		public IParcel Parcel { get { return Ref<IParcel>(); } set { SetRef(value); } }

		[Key]
		public RealProperty PropertyKey { get { return Ref<RealProperty>(); } set { SetRef(value); } }
	}
}
