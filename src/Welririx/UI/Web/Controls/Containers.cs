using System;
using System.Collections.Generic;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A titled group of controls.
	/// </summary>
	public class GroupArea : Control
	{
		public string Title { get; set; }

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<fieldset id=\"{0}\"><legend>{1}</legend>", ClientID, System.Web.HttpUtility.HtmlEncode(Title));
			RenderChildren(writer);
			writer.Write("</fieldset>");
		}
	}

	/// <summary>
	/// Lays out a search popup: its search fields, its buttons and its result grid.
	/// </summary>
	public class SearchGridLayout : Control
	{
		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div class=\"w-search\" id=\"{0}\">", ClientID);
			RenderChildren(writer);
			writer.Write("</div>");
		}
	}

	/// <summary>
	/// Tabs; clicking one makes it current and raises the pane's rule with the tab's id. Every
	/// loaded tab stays in the form, so its values post with the others.
	/// </summary>
	public class TabPane : AppletControl
	{
		public object ReferenceValue { get; set; }

		public IEnumerable<TabPage> Pages
		{
			get
			{
				foreach (Control control in Controls)
				{
					if (control is TabPage)
						yield return (TabPage)control;
				}
			}
		}

		internal TabPage Current
		{
			get
			{
				string current = Applet.ControlValues[PostName] as string;
				TabPage first = null;
				foreach (TabPage page in Pages)
				{
					if (page.ID == current)
						return page;
					first = first ?? page;
				}
				return first;
			}
		}

		/// <summary>
		/// The tab with this id or title.
		/// </summary>
		internal TabPage FindPage(string name)
		{
			foreach (TabPage page in Pages)
			{
				if (page.ID == name || page.Title == name)
					return page;
			}
			return null;
		}

		internal override void ReadPost(System.Collections.Specialized.NameValueCollection form)
		{
		}

		internal override Result Raise(string evt, string rule, string arg)
		{
			Applet.ControlValues[PostName] = arg;
			return Rule == null ? Result.Success : Applet.Invoke(Rule, arg);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			TabPage current = Current;
			writer.Write("<div class=\"w-tabs\" id=\"{0}\">", ClientID);
			foreach (TabPage page in Pages)
				writer.Write("<input type=\"button\" class=\"{0}\" value=\"{1}\" onclick=\"{2}\"/>", page == current ? "w-tab-on" : "w-tab", Encode(page.Title ?? page.ID), Post("", page.ID, "tab"));
			foreach (TabPage page in Pages)
			{
				writer.Write("<div class=\"w-tabpage\" id=\"{0}\"{1}>", page.ClientID, page == current ? "" : " style=\"display:none\"");
				page.RenderControl(writer);
				writer.Write("</div>");
			}
			writer.Write("</div>");
		}
	}

	public class TabPage : AppletControl
	{
		public string Title { get; set; }
		public string AppletId { get; set; }

		/// <summary>
		/// Loads a view into the tab; it stays there on later requests.
		/// </summary>
		public Result LoadContent(string url)
		{
			return Applet.LoadContent(this, url);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			RenderChildren(writer);
		}
	}

	/// <summary>
	/// Shows an applet's .ascx view: the page's applet, or with Slot one that the enclosing
	/// applet embeds (the panels of a browser).
	/// </summary>
	public class AppletHost : Control
	{
		public string Slot { get; set; }

		internal VisualApplet Applet
		{
			get
			{
				VisualApplet outer = AppletOf(Parent);
				return Slot == null || outer == null ? outer : outer.Embedded(Slot);
			}
		}

		/// <summary>
		/// The applet of the nearest host above the control, else the page's.
		/// </summary>
		internal static VisualApplet AppletOf(Control control)
		{
			Page page = control == null ? null : control.Page as Page;
			for (; control != null; control = control.Parent)
			{
				AppletHost host = control as AppletHost;
				if (host != null && host.Applet != null)
					return host.Applet;
			}
			return page == null ? null : page.Applet;
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			VisualApplet applet = Applet;
			if (applet != null && applet.View != null && applet.View.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase))
				((Page)Page).LoadView(this, applet.View);
		}
	}

	/// <summary>
	/// An entry of the start menu: its link creates the applet named by Moniker with the
	/// Arguments (comma-separated; an empty one is null) and opens its view.
	/// </summary>
	public class AppletLink : Control
	{
		public string Moniker { get; set; }
		public string Arguments { get; set; }
		public string Text { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (Page.Request.QueryString["start"] != ID)
				return;
			List<object> args = new List<object>();
			foreach (string arg in (Arguments ?? "").Split(','))
				args.Add(arg.Length == 0 ? null : arg);
			VisualApplet applet;
			VisualApplet.Create(Moniker, null, null, Arguments == null ? null : args.ToArray(), (Page)Page, out applet);
			if (applet != null)
			{
				VisualApplet.Activate(applet);
				((Page)Page).Redirect(applet.ViewUrl);
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<li><a id=\"{0}\" href=\"?start={1}\">{2}</a></li>", ClientID, ID, System.Web.HttpUtility.HtmlEncode(Text));
		}
	}
}
