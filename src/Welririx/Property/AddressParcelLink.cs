using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// Links an address to a parcel; the pair is the key.
	/// </summary>
	public class AddressParcelLink : Component, IAddressParcelLink
	{
		[Key]
		public IAddress Address { get { return Ref<IAddress>(); } set { SetRef(value); } }

		[Key]
		public IParcel Parcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
	}
}
