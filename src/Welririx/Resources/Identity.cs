using Welririx.Core.Business;

namespace Welririx.Resources
{
	/// <summary>
	/// The name of a contact.
	/// </summary>
	public class Identity : Component
	{
		[Key]
		public int IdentityKey { get; set; }
		public string LastName { get; set; }
		public string FirstName { get; set; }
	}
}
