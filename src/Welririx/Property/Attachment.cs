/*
 * A stored file, identified by AttachmentKey, with its file name and a description.
 */
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// A stored file.
	/// </summary>
	public class Attachment : Component
	{
		[Key]
		public int AttachmentKey { get; set; }
		public string FileName { get; set; }
		public string Description { get; set; }
	}
}
