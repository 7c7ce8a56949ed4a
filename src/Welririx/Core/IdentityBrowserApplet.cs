using System;
using Welririx.Resources;
using Welririx.UI.Web;

namespace Welririx.Core
{
	/// <summary>
	/// Shows one contact, opened with ("Contact", key); Close hands back to the caller.
	/// </summary>
	public class IdentityBrowserApplet : VisualApplet
	{
		#region const
		private const string m_csMoniker	= "Welririx.Resources.Contact";
		private const string m_csBind		= "Contact";
		#endregion

		protected override string PageUrl
		{
			get { return PagePath + "/IdentityBrowser.ascx"; }
		}

		/// <summary>
		/// Loads the contact with that key and opens the view. The type names what the key is of;
		/// only contacts are shown.
		/// </summary>
		public Result InitView(string sType, object key)
		{
			CompList.Add(m_csMoniker, m_csBind);
			IContact contact = (IContact)CompList.GetByID(m_csBind);
			contact.ContactKey = Convert.ToInt32(key);
			return contact.LoadByKey() + SetViewPage(PageUrl);
		}
	}
}
