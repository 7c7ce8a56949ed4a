/*
 * An easement on a parcel, with a type code and a free-text description, kept in
 * Parcel.ParcelEasements.
 */
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// An easement on the parcel.
	/// </summary>
	public class ParcelEasement : Component, IParcelEasement
	{
		[Key]
		public int ParcelEasementKey { get; set; }
		public IParcel Parcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
		/// <summary>
		/// Code of the easement's kind.
		/// </summary>
		public IComponentCode Type { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public string Description { get; set; }
	}
}
