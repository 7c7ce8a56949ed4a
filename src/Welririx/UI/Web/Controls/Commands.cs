using System.Text;
using System.Web.UI;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A change an applet asks of the page's controls; Page.AddCommand queues it and the page
	/// applies it before rendering. Attributes set this way stay with the control's applet.
	/// </summary>
	public abstract class PageCommand
	{
		internal abstract void Apply(Page page);

		/// <summary>
		/// Keeps an attribute of the control named id (a client id or an id) for its applet.
		/// </summary>
		protected static void SetAttribute(Page page, string id, string name, bool value)
		{
			AppletControl control = Page.Find(page, id) as AppletControl;
			VisualApplet applet = control == null ? page.Applet : control.Applet;
			applet.Attributes[(control == null ? id : control.ClientID) + "|" + name.ToLower()] = value;
		}
	}

	public class CmdSetCurrentTab : PageCommand
	{
		private string m_sTabPane, m_sTab;

		public CmdSetCurrentTab(string tabPaneId, string tabName)
		{
			m_sTabPane = tabPaneId;
			m_sTab = tabName;
		}

		internal override void Apply(Page page)
		{
			TabPane pane = Page.Find(page, m_sTabPane) as TabPane;
			TabPage tab = pane == null ? null : pane.FindPage(m_sTab);
			if (tab != null)
				pane.Applet.ControlValues[pane.PostName] = tab.ID;
		}
	}

	/// <summary>
	/// Sets "enabled" or "Required" of a control.
	/// </summary>
	public class CmdSetControlAttribute : PageCommand
	{
		private string m_sControl, m_sAttribute;
		private bool m_bValue;

		public CmdSetControlAttribute(string controlId, string attribute, bool value)
		{
			m_sControl = controlId;
			m_sAttribute = attribute;
			m_bValue = value;
		}

		internal override void Apply(Page page)
		{
			SetAttribute(page, m_sControl, m_sAttribute, m_bValue);
		}
	}

	public class CmdSetInternalButtonDisabled : PageCommand
	{
		private string m_sButton;
		private bool m_bDisabled;

		public CmdSetInternalButtonDisabled(string buttonId, bool disabled)
		{
			m_sButton = buttonId;
			m_bDisabled = disabled;
		}

		internal override void Apply(Page page)
		{
			SetAttribute(page, m_sButton, "enabled", !m_bDisabled);
		}
	}

	public class CmdSetInternalButtonVisible : PageCommand
	{
		private string m_sButton;
		private bool m_bVisible;

		public CmdSetInternalButtonVisible(string buttonId, bool visible)
		{
			m_sButton = buttonId;
			m_bVisible = visible;
		}

		internal override void Apply(Page page)
		{
			SetAttribute(page, m_sButton, "visible", m_bVisible);
		}
	}

	/// <summary>
	/// Shows a message beside a control (an id or client id) or a grid column ("grid!column").
	/// </summary>
	public class CmdSetValidationMsg : PageCommand
	{
		private string m_sControl, m_sMessage;

		public CmdSetValidationMsg(string controlId, string message)
		{
			m_sControl = controlId;
			m_sMessage = message;
		}

		internal override void Apply(Page page)
		{
			page.Messages[m_sControl] = m_sMessage;
		}
	}

	/// <summary>
	/// Marks the record as saved on the page.
	/// </summary>
	public class CmdUpdateRecordSuccess : PageCommand
	{
		internal override void Apply(Page page)
		{
			page.MarkSaved();
		}
	}

	/// <summary>
	/// A message box on the current view; its buttons post their text back to the callback.
	/// </summary>
	public class CmdShowMessageBox : PageCommand
	{
		public enum MessageBoxType
		{
			Information,
			Warning,
			Error
		}

		public enum MessageBoxButton
		{
			OK,
			YesNo
		}

		private string m_sTitle, m_sText;
		private MessageBoxType m_Type;
		private MessageBoxButton m_Buttons;
		internal EventDelegate Callback;

		public CmdShowMessageBox(string title, string text, MessageBoxType type, MessageBoxButton buttons)
		{
			m_sTitle = title;
			m_sText = text;
			m_Type = type;
			m_Buttons = buttons;
		}

		internal override void Apply(Page page)
		{
			page.MessageBox = this;
		}

		internal string Html()
		{
			StringBuilder html = new StringBuilder();
			html.AppendFormat("<div class=\"w-box w-{0}\">", m_Type.ToString().ToLower());
			if (!string.IsNullOrEmpty(m_sTitle))
				html.AppendFormat("<b>{0}</b><br/>", Page.Encode(m_sTitle));
			html.AppendFormat("<span class=\"w-boxtext\">{0}</span><br/>", Page.Encode(m_sText));
			foreach (string button in m_Buttons == MessageBoxButton.YesNo ? new string[] { "Yes", "No" } : new string[] { "OK" })
				html.AppendFormat("<input type=\"button\" value=\"{0}\" onclick=\"w_post('','','{0}','msgbox')\"/>", button);
			return html.Append("</div>").ToString();
		}
	}
}
