using Welririx.Core.Business;

namespace Welririx.Resources
{
	/// <summary>
	/// A member of the office's staff, known by the EmployeeID.
	/// </summary>
	public class Employee : Component
	{
		[Key]
		public string EmployeeID { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
	}
}
