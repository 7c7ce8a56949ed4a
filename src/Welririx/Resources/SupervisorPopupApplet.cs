using Welririx.Core;
using Welririx.Property;

namespace Welririx.Resources
{
	/// <summary>
	/// Picks one employee in a search of the staff and closes with the grid's GridState, whose
	/// SelectedKey is the EmployeeID.
	/// </summary>
	public class SupervisorPopupApplet : AddressCustomPopup
	{
		public override Result InitView()
		{
			return InitView(true, false, PagePath + "/SupervisorPopup.ascx");
		}
	}
}
