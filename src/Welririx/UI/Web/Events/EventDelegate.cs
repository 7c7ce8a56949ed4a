using Welririx.Core;

namespace Welririx.UI.Web.Events
{
	/// <summary>
	/// A rule or callback of an applet: a child's result, a message box's button text or a rule's
	/// arguments arrive as args.
	/// </summary>
	public delegate Result EventDelegate(params object[] args);
}
