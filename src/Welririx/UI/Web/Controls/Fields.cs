/*
 * Form fields that an applet's view places on the page: a text box with label, a check box, a
 * drop-down list and a read-only label. Each keeps its own value in a private field; the setter
 * stores it and passes it to Hold, and the getter returns it through ShownValue. Render writes the
 * field's input under PostName, so the posted value can be read back under that name, and
 * RenderMessage writes the field's message. The check box, the drop-down and the lookup button run
 * rules through Post, with the event "rule" and an empty argument.
 */
using System.Collections.Specialized;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// A text box with its label, an optional lookup button raising a rule, and the validation
	/// message the applet gives it.
	/// </summary>
	public class EditBox : AppletControl
	{
		private object m_Value;

		public string Label { get; set; }
		public string Lookup { get; set; }
		public bool Required { get; set; }
		public bool Enabled { get; set; } = true;

		public object Value
		{
			get { return ShownValue(m_Value); }
			set
			{
				m_Value = value;
				Hold(value);
			}
		}

		internal bool IsRequired	{ get { return Attribute("required", Required); } }
		internal bool IsEnabled		{ get { return Attribute("enabled", Enabled); } }

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<span class=\"w-field\"><label for=\"{0}\">{1}{2}</label><input type=\"text\" id=\"{0}\" name=\"{3}\" value=\"{4}\"{5}/>",
				ClientID, Encode(Label ?? ID), IsRequired ? " *" : "", PostName, Encode(Format(Value)), IsEnabled ? "" : " disabled=\"disabled\"");
			// A disabled box gets no lookup button, so its rule cannot be raised from here.
			if (Lookup != null && IsEnabled)
				writer.Write("<input type=\"button\" value=\"...\" onclick=\"{0}\"/>", Post(Lookup, "", "rule"));
			RenderMessage(writer);
			writer.Write("</span>");
		}
	}

	/// <summary>
	/// A check box; its rule runs when it is clicked.
	/// </summary>
	public class CheckBox : AppletControl
	{
		private bool m_bChecked;

		public string Text { get; set; }

		public bool Checked
		{
			get { return (bool)ShownValue(m_bChecked); }
			set
			{
				m_bChecked = value;
				Hold(value);
			}
		}

		internal override void ReadPost(NameValueCollection form)
		{
			// Browsers leave an unchecked box out of the post, so the hidden "$p" field marks that
			// the box was on the form. With the marker but no box value, the stored value becomes
			// false.
			if (form[PostName + "$p"] != null)
			{
				Applet.ControlValues[PostName] = form[PostName] != null;
				// Page.OnLoad writes a bound control's value back to its binding only when Posted
				// is set.
				Posted = true;
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<span class=\"w-field\"><input type=\"hidden\" name=\"{0}$p\" value=\"1\"/><input type=\"checkbox\" id=\"{1}\" name=\"{0}\"{2}{3}/><label for=\"{1}\">{4}</label>",
				PostName, ClientID, Checked ? " checked=\"checked\"" : "", Rule == null ? "" : " onclick=\"" + Post(Rule, "", "rule") + "\"", Encode(Text ?? ID));
			RenderMessage(writer);
			writer.Write("</span>");
		}
	}

	/// <summary>
	/// A list of values (Items, comma-separated; an empty item is allowed); its rule runs when
	/// the choice changes.
	/// </summary>
	public class DropDownBox : AppletControl
	{
		private string m_sSelected;

		public string Label { get; set; }
		public string Items { get; set; }

		public string SelectedValue
		{
			// With nothing selected, the default is the first item: Items "A,,B" gives "A", and
			// Items ",X" gives the empty item.
			get { return (string)ShownValue(m_sSelected ?? Items.Split(',')[0]); }
			set
			{
				m_sSelected = value;
				Hold(value);
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<span class=\"w-field\"><label for=\"{0}\">{1}</label><select id=\"{0}\" name=\"{2}\"{3}>",
				ClientID, Encode(Label ?? ID), PostName, Rule == null ? "" : " onchange=\"" + Post(Rule, "", "rule") + "\"");
			string selected = SelectedValue;
			// Options are matched to the selection by exact string equality, so an empty item
			// becomes an option whose value is empty.
			foreach (string item in Items.Split(','))
				writer.Write("<option value=\"{0}\"{1}>{0}</option>", Encode(item), item == selected ? " selected=\"selected\"" : "");
			writer.Write("</select>");
			RenderMessage(writer);
			writer.Write("</span>");
		}
	}

	public class Label : AppletControl
	{
		private string m_sText;

		public string Text
		{
			get { return Format(ShownValue(m_sText)); }
			set
			{
				m_sText = value;
				Hold(value);
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write("<span id=\"{0}\">{1}</span>", ClientID, Encode(Text));
		}
	}
}
