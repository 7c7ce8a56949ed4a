/*
 * User control with no members beyond an empty public constructor.
 */
namespace Welririx.Property
{
	public class DefineParcels_Muliptle : System.Web.UI.UserControl
	{
		public DefineParcels_Muliptle()
		{
		}
	}
}
