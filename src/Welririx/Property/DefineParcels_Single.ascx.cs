/*
 * User control that adds nothing beyond an empty public constructor.
 */
namespace Welririx.Property
{
	public class DefineParcels_Single : System.Web.UI.UserControl	
	{
		public DefineParcels_Single()
		{
		}
	}
}
