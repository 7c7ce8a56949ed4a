using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// A code of the ContactCapacity kind: the capacity in which a contact holds a parcel.
	/// </summary>
	public class ContactCapacityCode : ComponentCode, IContactCapacityCode
	{
		public override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			Kind = "ContactCapacity";
			return result;
		}
	}
}
