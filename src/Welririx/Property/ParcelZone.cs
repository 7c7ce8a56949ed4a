/*
 * Records one zoning code for one parcel under an integer key; both links are read and set through
 * Ref and SetRef.
 */
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// A zoning of the parcel.
	/// </summary>
	public class ParcelZone : Component, IParcelZone
	{
		[Key]
		public int ParcelZoneKey { get; set; }
		public IParcel Parcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
		public IComponentCode Zoning { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
	}
}
