using Welririx.Core.Business;

namespace Welririx.Resources
{
	/// <summary>
	/// A person or body the office deals with; the name is its Identity.
	/// </summary>
	public class Contact : Component, IContact
	{
		[Key]
		public int ContactKey { get; set; }
		public Identity Identity { get { return Ref<Identity>(); } set { SetRef(value); } }
		public string City { get; set; }
		public string State { get; set; }
		public string Zip { get; set; }
		public string DayPhone { get; set; }
		public string EveningPhone { get; set; }
		public string Email { get; set; }
	}
}
