using System.Collections.Generic;
using System.Web.UI;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A button raising its rule with its Argument; its context menu adds one button per command.
	/// "enabled" and "visible" can be changed by commands.
	/// </summary>
	public class Button : AppletControl
	{
		public string Text { get; set; }
		public string Argument { get; set; }

		/// <summary>
		/// Kept by the applet, so commands added on a view's first display stay.
		/// </summary>
		public MenuCommandCollection ContextMenu
		{
			get
			{
				string key = ClientID + "|menu";
				MenuCommandCollection menu = Applet.Attributes[key] as MenuCommandCollection;
				if (menu == null)
					Applet.Attributes[key] = menu = new MenuCommandCollection();
				return menu;
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			if (!Attribute("visible", true))
				return;
			string disabled = Attribute("enabled", true) ? "" : " disabled=\"disabled\"";
			writer.Write("<input type=\"button\" id=\"{0}\" value=\"{1}\"{2}{3}/>", ClientID, Encode(Text ?? ID), Rule == null ? "" : " onclick=\"" + Post(Rule, Argument, "rule") + "\"", disabled);
			foreach (MenuCommand command in ContextMenu)
				writer.Write("<input type=\"button\" value=\"{0}\" onclick=\"{1}\"{2}/>", Encode(command.Text), Post(command.Rule, "", "rule"), disabled);
		}
	}

	public class MenuCommand
	{
		public readonly string Text;
		public readonly string Rule;

		public MenuCommand(string text, string ruleName)
		{
			Text = text;
			Rule = ruleName;
		}
	}

	public class MenuCommandCollection : List<MenuCommand>
	{
	}

	/// <summary>
	/// The bar of a view: Previous, Next (an info viewer's neighbouring records), Close (ends the
	/// applet and hands control back to its parent's callback) and the view's own buttons.
	/// </summary>
	public class NavigationBar : AppletControl
	{
		public bool ShowNext { get; set; }
		public bool ShowPrevious { get; set; }
		public bool ShowClose { get; set; }

		internal override Result Raise(string evt, string rule, string arg)
		{
			InfoViewerApplet viewer = Applet as InfoViewerApplet;
			switch (evt)
			{
				case "next":
					return viewer.InfoNextButtonClicked(viewer.StepKey(1), false);
				case "prev":
					return viewer.InfoPreviousButtonClicked(viewer.StepKey(-1), false);
				case "close":
					return Applet.CloseModalView(true, null);
				default:
					return base.Raise(evt, rule, arg);
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<div class=\"w-nav\" id=\"{0}\">", ClientID);
			if (ShowPrevious)
				writer.Write("<input type=\"button\" value=\"Previous\" onclick=\"{0}\"/>", Post("", "", "prev"));
			if (ShowNext)
				writer.Write("<input type=\"button\" value=\"Next\" onclick=\"{0}\"/>", Post("", "", "next"));
			RenderChildren(writer);
			if (ShowClose)
				writer.Write("<input type=\"button\" value=\"Close\" onclick=\"{0}\"/>", Post("", "", "close"));
			writer.Write("</div>");
		}
	}
}
