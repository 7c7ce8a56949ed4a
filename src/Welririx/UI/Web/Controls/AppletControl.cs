using System;
using System.Collections.Specialized;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// Base of the controls that belong to an applet: the applet of the nearest AppletHost above
	/// them, else the page's. A control posts its value under its client id at Init (so a later
	/// rename keeps it); a Bind path ("Parcel.ParcelID": the first part names the CompList id)
	/// shows that property and takes the posted value back.
	/// </summary>
	public abstract class AppletControl : Control
	{
		private string m_sPostName;
		internal bool Posted;

		public string Bind { get; set; }
		public string Rule { get; set; }

		internal string PostName
		{
			get { return m_sPostName ?? ClientID; }
		}

		internal VisualApplet Applet
		{
			get { return AppletHost.AppletOf(this); }
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			m_sPostName = ClientID;
		}

		/// <summary>
		/// Takes the control's posted value into the applet's ControlValues.
		/// </summary>
		internal virtual void ReadPost(NameValueCollection form)
		{
			string posted = form[PostName];
			if (posted != null)
			{
				Applet.ControlValues[PostName] = posted;
				Posted = true;
			}
		}

		/// <summary>
		/// Runs the control's event; by default its rule, with the posted argument if any.
		/// </summary>
		internal virtual Result Raise(string evt, string rule, string arg)
		{
			return string.IsNullOrEmpty(arg) ? Applet.Invoke(rule) : Applet.Invoke(rule, arg);
		}

		internal Result WriteBinding(object value)
		{
			string path;
			IComponent comp = Bound(out path);
			return comp == null ? Result.Success : comp.SetProperty(path, value);
		}

		private IComponent Bound(out string path)
		{
			int dot = Bind == null ? -1 : Bind.IndexOf('.');
			path = dot < 0 ? null : Bind.Substring(dot + 1);
			return dot < 0 ? null : Applet.CompList.GetByID(Bind.Substring(0, dot));
		}

		/// <summary>
		/// The bound property, else the value the applet holds for the control, else the value
		/// the markup gave. A bound zero number counts as unset, as empty text does: a box left
		/// empty stays empty, a typed 0 shows as posted.
		/// </summary>
		protected object ShownValue(object markupValue)
		{
			string path;
			IComponent comp = Bound(out path);
			object value = comp == null ? null : comp.GetProperty(path);
			if (!(value is string) && Convert.ToString(value) == "0")
				value = null;
			if (value == null && Applet.ControlValues.ContainsKey(PostName))
				value = Applet.ControlValues[PostName];
			return value ?? markupValue;
		}

		/// <summary>
		/// Keeps a value set by code after Init, so that it shows and is read back as posted.
		/// </summary>
		protected void Hold(object value)
		{
			if (m_sPostName != null)
				Applet.ControlValues[PostName] = value;
		}

		/// <summary>
		/// An attribute set by a command, else the given default.
		/// </summary>
		protected bool Attribute(string name, bool value)
		{
			object set = Applet == null ? null : Applet.Attributes[ClientID + "|" + name] ?? Applet.Attributes[ID + "|" + name];
			return set == null ? value : (bool)set;
		}

		protected void RenderMessage(HtmlTextWriter writer)
		{
			Page page = (Page)Page;
			object message = page.Messages[ClientID] ?? page.Messages[PostName] ?? page.Messages[ID];
			if (message != null)
				writer.Write("<span class=\"w-msg\" id=\"{0}_msg\">{1}</span>", ClientID, Encode(message));
		}

		protected string Post(string rule, string arg, string evt)
		{
			return string.Format("w_post('{0}','{1}','{2}','{3}')", ClientID, rule, arg, evt);
		}

		protected static string Encode(object value)
		{
			return System.Web.HttpUtility.HtmlEncode(Convert.ToString(value));
		}

		/// <summary>
		/// A value as the text a form shows: no text for an unset date.
		/// </summary>
		internal static string Format(object value)
		{
			if (value is DateTime)
			{
				DateTime date = (DateTime)value;
				return date == DateTime.MinValue ? "" : date.ToString(date.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm");
			}
			if (value is bool)
				return (bool)value ? "true" : "false";
			return Convert.ToString(value);
		}
	}
}
