using System.Collections.Generic;

namespace Welririx.Core.Business
{
	/// <summary>
	/// An agency's extension of a page: the component (by moniker) that the page also shows,
	/// and its property that points at the page's main component.
	/// </summary>
	public class AgencyPageExtension
	{
		private readonly string m_sChildMoniker;
		private readonly string m_sParentProperty;

		public AgencyPageExtension(string childMoniker, string parentProperty)
		{
			m_sChildMoniker = childMoniker;
			m_sParentProperty = parentProperty;
		}

		public string ChildMoniker
		{
			get { return m_sChildMoniker; }
		}

		public string ParentProperty
		{
			get { return m_sParentProperty; }
		}
	}

	public class AgencyPageExtensionColl : List<AgencyPageExtension>
	{
	}
}
