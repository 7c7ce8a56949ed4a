namespace Welririx.UI.Web
{
	/// <summary>
	/// An applet opened by another one, to which it hands back its result.
	/// </summary>
	public class ChildVisualApplet : VisualApplet
	{
	}
}
