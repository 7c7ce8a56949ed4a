using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// Base of every view page. It finds the applet named by ?aid= and runs the request through
	/// it: the remembered tab and placeholder contents are loaded, the posted values go into the
	/// applet's ControlValues and bound components, the posted event's rule runs (or InitialLoad
	/// on a first display), then the commands are applied and the page renders, or the browser is
	/// sent to the view that is now active.
	/// </summary>
	public class Page : System.Web.UI.Page
	{
		#region Fields
		private VisualApplet	m_Applet;
		private bool			m_bFound;
		private bool			m_bRedirected;
		private bool			m_bSaved;
		private Result			m_Result		= Result.Success;
		private ArrayList		m_alCommands	= new ArrayList();
		internal Hashtable		Messages		= new Hashtable();
		internal CmdShowMessageBox MessageBox;
		#endregion

		/// <summary>
		/// The applet of this view; null on pages that show no applet, such as the start page.
		/// </summary>
		internal VisualApplet Applet
		{
			get
			{
				if (!m_bFound)
				{
					m_bFound = true;
					m_Applet = VisualApplet.Find(Request.QueryString["aid"]);
				}
				return m_Applet;
			}
		}

		public Result AddCommand(PageCommand command)
		{
			m_alCommands.Add(command);
			return Result.Success;
		}

		internal void MarkSaved()
		{
			m_bSaved = true;
		}

		#region Request
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Applet == null)
			{
				if (Request.QueryString["aid"] != null)
					Redirect("/Default.aspx");
				return;
			}
			VisualApplet before = VisualApplet.Active;
			string beforeUrl = before == null ? null : before.ViewUrl;
			List<VisualApplet> applets = Applets();
			foreach (VisualApplet applet in applets)
			{
				applet.Page = this;
				foreach (DictionaryEntry content in applet.Content)
				{
					Control holder = FindByClientID(this, (string)content.Key);
					if (holder != null)
						LoadView(holder, (string)content.Value);
				}
			}
			foreach (VisualApplet applet in applets)
				m_Result += applet.Retrieve();
			string evt = Request.Form["__evt"];
			if (Request.HttpMethod == "POST" && !string.IsNullOrEmpty(evt))
			{
				List<AppletControl> controls = FindAll<AppletControl>(this);
				foreach (AppletControl control in controls)
					control.ReadPost(Request.Form);
				foreach (AppletControl control in controls)
				{
					if (control.Bind != null && control.Applet.ControlValues.ContainsKey(control.PostName) && control.Posted)
						control.WriteBinding(control.Applet.ControlValues[control.PostName]);
				}
				m_Result += Run(delegate { return Raise(Request.Form["__src"], evt, Request.Form["__rule"], Request.Form["__arg"]); });
			}
			foreach (VisualApplet applet in applets)
			{
				VisualApplet shown = applet;
				m_Result += Run(delegate { return shown.Show() + FillEmptyTabs(shown); });
				shown.Save();
			}
			VisualApplet active = VisualApplet.Active;
			VisualApplet target = (active == null ? null : active.ViewUrl) != beforeUrl ? active : Applet;
			string url = target == null || VisualApplet.Find(target.Context.InstanceId) == null ? "/Default.aspx" : target.ViewUrl;
			if (url != Request.Path + "?aid=" + Request.QueryString["aid"])
				Redirect(url);
		}

		/// <summary>
		/// The applet of the page and the applets embedded in it.
		/// </summary>
		private List<VisualApplet> Applets()
		{
			List<VisualApplet> applets = new List<VisualApplet>();
			applets.Add(Applet);
			foreach (AppletHost host in FindAll<AppletHost>(this))
			{
				if (host.Applet != null && !applets.Contains(host.Applet))
					applets.Add(host.Applet);
			}
			return applets;
		}

		/// <summary>
		/// Runs the event of the control that raised it: a message box button, a control's own
		/// event (grid, tab pane, navigation bar, map) or its rule.
		/// </summary>
		private Result Raise(string source, string evt, string rule, string arg)
		{
			if (evt == "msgbox")
			{
				foreach (VisualApplet applet in Applets())
				{
					CmdShowMessageBox box = applet.MessageBox;
					if (box != null)
					{
						applet.MessageBox = null;
						return box.Callback == null ? Result.Success : box.Callback(arg);
					}
				}
				return Result.Success;
			}
			string id = source.Split('!')[0];
			AppletControl control = FindByClientID(this, id) as AppletControl;
			VisualApplet owner = control == null ? Applet : control.Applet;
			owner.VContext.SourceID = source;
			if (control == null)
				return owner.Invoke(rule, arg);
			return control.Raise(evt, rule, arg);
		}

		/// <summary>
		/// A tab pane with a rule asks for the content of its current tab when it has none.
		/// </summary>
		private Result FillEmptyTabs(VisualApplet applet)
		{
			Result result = Result.Success;
			foreach (TabPane pane in FindAll<TabPane>(this))
			{
				TabPage current = pane.Current;
				if (pane.Applet == applet && pane.Rule != null && current != null && current.Controls.Count == 0)
				{
					applet.VContext.SourceID = pane.ClientID;
					result += applet.Invoke(pane.Rule, current.ID);
				}
			}
			return result;
		}

		/// <summary>
		/// Turns an exception of a rule into an error result.
		/// </summary>
		private static Result Run(Func<Result> action)
		{
			try
			{
				return action();
			}
			catch (Exception ex)
			{
				while (ex is TargetInvocationException && ex.InnerException != null)
					ex = ex.InnerException;
				ResultException re = ex as ResultException;
				return re != null ? re.Result : new Result(0, ResultSeverity.Error, ex.Message);
			}
		}

		internal void Redirect(string url)
		{
			m_bRedirected = true;
			Response.Redirect(url, false);
			Context.ApplicationInstance.CompleteRequest();
		}

		/// <summary>
		/// Loads a view (.ascx) into a tab or placeholder.
		/// </summary>
		internal void LoadView(Control holder, string url)
		{
			holder.Controls.Clear();
			Control content = LoadControl(url);
			content.ID = holder.ID + "_c";
			holder.Controls.Add(content);
		}
		#endregion

		#region Rendering
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			foreach (PageCommand command in m_alCommands)
				command.Apply(this);
			if (Form == null || m_bRedirected)
				return;
			StringBuilder html = new StringBuilder();
			html.Append("<script>function w_post(s,r,a,e){var f=document.forms[0];f.__src.value=s;f.__rule.value=r||'';f.__arg.value=a||'';f.__evt.value=e||'rule';f.submit();}</script>");
			html.Append("<style>.w-msg{color:#b00}.w-field{display:inline-block;margin:2px 8px 2px 0}.w-field label{display:block;font-size:smaller}.w-box{border:1px solid #888;padding:6px;margin:4px;background:#ffd}table.w-grid td,table.w-grid th{border:1px solid #ccc;padding:2px 4px}</style>");
			foreach (string name in new string[] { "__src", "__rule", "__arg", "__evt" })
				html.AppendFormat("<input type=\"hidden\" name=\"{0}\" value=\"\"/>", name);
			if (Applet != null && Applet.WindowTitle != null)
				html.AppendFormat("<h3>{0}</h3>", Encode(Applet.WindowTitle));
			if (!m_Result.IsSuccess && m_Result.Message.Length > 0)
				html.AppendFormat("<div class=\"w-msg w-result\">{0}</div>", Encode(m_Result.Message));
			if (m_bSaved)
				html.Append("<div class=\"w-saved\">Record saved.</div>");
			CmdShowMessageBox box = MessageBox;
			foreach (VisualApplet applet in Applet == null ? new List<VisualApplet>() : Applets())
				box = applet.MessageBox ?? box;
			if (box != null)
				html.Append(box.Html());
			Form.Controls.AddAt(0, new LiteralControl(html.ToString()));
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (!m_bRedirected)
				base.Render(writer);
		}

		internal static string Encode(object value)
		{
			return HttpUtility.HtmlEncode(Convert.ToString(value));
		}
		#endregion

		#region Finding controls
		/// <summary>
		/// The first control below root, depth first, that match accepts.
		/// </summary>
		internal static Control Find(Control root, Func<Control, bool> match)
		{
			foreach (Control control in root.Controls)
			{
				if (match(control))
					return control;
				Control found = Find(control, match);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The control with this client id.
		/// </summary>
		internal static Control FindByClientID(Control root, string id)
		{
			return Find(root, control => control.ID != null && control.ClientID == id);
		}

		/// <summary>
		/// The control with this client id, else the one with this id.
		/// </summary>
		internal static Control Find(Control root, string id)
		{
			return FindByClientID(root, id) ?? Find(root, control => control.ID == id);
		}

		internal static List<T> FindAll<T>(Control root) where T : Control
		{
			List<T> found = new List<T>();
			foreach (Control control in root.Controls)
			{
				if (control is T)
					found.Add((T)control);
				found.AddRange(FindAll<T>(control));
			}
			return found;
		}
		#endregion
	}

	/// <summary>
	/// Base of the pages that show one record with Next and Previous.
	/// </summary>
	public class InfoViewerPage : Page
	{
	}
}
