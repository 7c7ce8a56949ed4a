using System.Collections;

namespace Welririx.UI.Web
{
	/// <summary>
	/// Identifies an applet instance in the session; every URL of its views carries the id.
	/// </summary>
	public class AppletContext
	{
		private string m_sInstanceId;

		public AppletContext(string instanceId)
		{
			m_sInstanceId = instanceId;
		}

		public string InstanceId
		{
			get { return m_sInstanceId; }
		}
	}

	/// <summary>
	/// What the current request brought: the control that raised the event and the values the
	/// applet's controls hold, keyed by client id (a grid's value is its GridState).
	/// </summary>
	public class ViewContext
	{
		public string SourceID;
		public readonly Hashtable ControlValues = new Hashtable();
	}
}
