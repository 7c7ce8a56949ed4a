/*
 * A notice on a parcel, with a type code and comments, held in Parcel.ParcelNotices.
 */
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// A notice on the parcel.
	/// </summary>
	public class ParcelNotice : Component, IParcelNotice
	{
		[Key]
		public int ParcelNoticeKey { get; set; }
		public IParcel Parcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
		/// <summary>
		/// Code of the notice's kind.
		/// </summary>
		public IComponentCode Type { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public string Comments { get; set; }
	}
}
