/*
 * Joins a parcel to a stored Attachment row; these rows are listed in Parcel.ParcelAttachments.
 */
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// An attachment of the parcel.
	/// </summary>
	public class ParcelAttachment : Component
	{
		[Key]
		public int ParcelAttachmentKey { get; set; }
		public IParcel Parcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
		/// <summary>
		/// The file itself lives in Attachment.
		/// </summary>
		public Attachment Attachment { get { return Ref<Attachment>(); } set { SetRef(value); } }
	}
}
