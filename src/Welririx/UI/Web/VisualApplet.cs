using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Web;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web
{
	/// <summary>
	/// Base of every applet: a screen's logic with its components, its state and its current view.
	/// Instances live in the session under their instance id; each request to one of their views
	/// runs RetrieveStateSettings, the posted event's rule (or InitialLoad on a view's first
	/// display), then SaveStateSettings.
	/// </summary>
	public abstract class VisualApplet
	{
		#region const
		private const string m_SESSION_PREFIX	= "w$";
		private const string m_SESSION_ACTIVE	= "w$active";
		private const string m_SESSION_NEXT		= "w$next";
		private const string m_CUSTOM_SEARCH	= "Welririx.Property.AddressCustomPopup";
		#endregion

		#region Fields
		private AppletContext	m_Context;
		private ViewContext		m_VContext		= new ViewContext();
		private ComponentList	m_CompList		= new ComponentList();
		private Hashtable		m_htState		= new Hashtable();
		private Page			m_Page;
		private string			m_sView;
		private string			m_sShownView;
		internal OrderedDictionary	Content		= new OrderedDictionary();
		internal Hashtable		Attributes		= new Hashtable();
		internal VisualApplet	Parent;
		internal VisualApplet	Host;
		internal EventDelegate	Callback;
		internal CmdShowMessageBox MessageBox;
		internal ArrayList		Pending			= new ArrayList();
		internal string			WindowTitle;
		#endregion

		#region Properties
		public AppletContext Context		{ get { return m_Context; } }
		public ViewContext VContext			{ get { return m_VContext; } }
		public ComponentList CompList		{ get { return m_CompList; } }
		public User CurrentUser				{ get { return User.Current; } }
		public Hashtable ControlValues		{ get { return m_VContext.ControlValues; } }
		protected EventDelegate ParentDelegate { get { return Callback; } }

		public Page Page
		{
			get { return m_Page; }
			set { m_Page = value; }
		}

		/// <summary>
		/// The folder of the module's views.
		/// </summary>
		protected virtual string PagePath
		{
			get { return "/Property/ParcelApplet"; }
		}

		/// <summary>
		/// The applet's main view; InitView opens it unless a subclass opens another.
		/// </summary>
		protected virtual string PageUrl
		{
			get { return null; }
		}

		/// <summary>
		/// The address of the current view: an .ascx view is shown inside Applet.aspx; an applet
		/// embedded in another's view is shown by that applet's view.
		/// </summary>
		internal string ViewUrl
		{
			get
			{
				if (Host != null)
					return Host.ViewUrl;
				if (m_sView == null)
					return null;
				if (m_sView.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase))
					return "/Applet.aspx?aid=" + m_Context.InstanceId;
				return m_sView + "?aid=" + m_Context.InstanceId;
			}
		}

		internal string View
		{
			get { return m_sView; }
		}
		#endregion

		#region Lifecycle
		protected virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		protected virtual Result RetrieveStateSettings()
		{
			return Result.Success;
		}

		protected virtual void SaveStateSettings()
		{
		}

		protected virtual void SaveStateSettings(bool final)
		{
		}

		protected virtual void CleanUpStateSettings()
		{
		}

		/// <summary>
		/// Runs on the first display of a view.
		/// </summary>
		protected virtual Result InitialLoad()
		{
			return InitialLoad(null);
		}

		/// <summary>
		/// Runs with null on the first display of a view, and with the control's id when a view
		/// is loaded into a tab or placeholder.
		/// </summary>
		protected virtual Result InitialLoad(string ID)
		{
			return Result.Success;
		}

		public virtual Result InitView()
		{
			return SetViewPage(PageUrl);
		}

		public virtual Result DefaultFinishRule()
		{
			return CloseModalView(true, null);
		}
		#endregion

		#region Components and state
		public IComponent NewComponent(string moniker)
		{
			return CreateComponent(moniker);
		}

		public IComponent NewComponent(string moniker, User user)
		{
			return CreateComponent(moniker);
		}

		public T NewComponent<T>()
		{
			return ServerApplication.NewComponent<T>();
		}

		/// <summary>
		/// A component's moniker is its class's full name; an unknown moniker gives null.
		/// </summary>
		internal static IComponent CreateComponent(string moniker)
		{
			Type type = typeof(VisualApplet).Assembly.GetType(moniker);
			return type == null ? null : (IComponent)Activator.CreateInstance(type);
		}

		public object GetStateValue(string key)
		{
			return m_htState[key];
		}

		public Result SaveStateValue(string key, object value)
		{
			m_htState[key] = value;
			return Result.Success;
		}

		public Result ClearStateValue(string key)
		{
			m_htState.Remove(key);
			return Result.Success;
		}

		public Result SaveStateValueToParent(string key, object value)
		{
			return Parent.SaveStateValue(key, value);
		}

		public string LoadLocalString(string id, params string[] args)
		{
			string text = id;
			LoadLocalString(ref text, id, args);
			return text;
		}

		public Result LoadLocalString(ref string text, string id, params string[] args)
		{
			Result result = ServerApplication.Strings.LoadLocalString(ref text, this, id);
			if (args != null && args.Length > 0)
				text = string.Format(text, args);
			return result;
		}
		#endregion

		#region Controls
		/// <summary>
		/// Finds a control of the current page by its client id or, failing that, by its id.
		/// </summary>
		public System.Web.UI.Control FindControl(string id)
		{
			if (m_Page == null || id == null)
				return null;
			return Page.Find(m_Page, id);
		}

		/// <summary>
		/// The client id of the control with this id; a name that ends a client id (such as a
		/// control inside a named container) is found too. Unknown names come back unchanged.
		/// </summary>
		public string GetDecoratedName(string id)
		{
			System.Web.UI.Control control = m_Page == null ? null : Page.Find(m_Page, c => c.ID == id) ?? Page.Find(m_Page, c => c.ID != null && c.ClientID.EndsWith("_" + id));
			return control == null ? id : control.ClientID;
		}

		public object GetControlValue(string id)
		{
			if (id == null)
				return null;
			return ControlValues.ContainsKey(id) ? ControlValues[id] : ControlValues[GetDecoratedName(id)];
		}

		/// <summary>
		/// The value of the control whose client id is, ends with or else contains id.
		/// </summary>
		public object GetControlValueContaining(string id)
		{
			string key = ValueKey(id);
			return key == null ? null : ControlValues[key];
		}

		public object GetControlValContaining(string id)
		{
			return GetControlValueContaining(id);
		}

		public T GetControlValContaining<T>(string id)
		{
			return (T)Component.ToType(GetControlValueContaining(id), typeof(T));
		}

		public Result SetControlValue(string id, object value)
		{
			string key = ControlValues.ContainsKey(id) ? id : GetDecoratedName(id);
			ControlValues[key] = value;
			AppletControl control = FindControl(key) as AppletControl;
			if (control != null && control.Bind != null)
				return control.WriteBinding(value);
			return Result.Success;
		}

		public Result SetControlValueContaining(string id, object value)
		{
			return SetControlValue(ValueKey(id) ?? GetDecoratedName(id), value);
		}

		private string ValueKey(string id)
		{
			string found = null;
			foreach (string key in ControlValues.Keys)
			{
				if (key == id || key.EndsWith("_" + id))
					return key;
				if (found == null && key.Contains(id))
					found = key;
			}
			return found;
		}

		/// <summary>
		/// Checks that every required, enabled box of the page has a value; each empty one gets
		/// a validation message.
		/// </summary>
		public bool ValidatePageControls()
		{
			bool valid = true;
			foreach (EditBox box in Page.FindAll<EditBox>(m_Page))
			{
				if (box.IsRequired && box.IsEnabled && Convert.ToString(ControlValues[box.PostName]).Trim().Length == 0)
				{
					m_Page.AddCommand(new CmdSetValidationMsg(box.PostName, "Required"));
					valid = false;
				}
			}
			return valid;
		}

		public Result SetValidationMessage(string id, string msg)
		{
			return m_Page.AddCommand(new CmdSetValidationMsg(id, msg));
		}
		#endregion

		#region Views
		public Result SetViewPage(string url)
		{
			m_sView = url;
			m_sShownView = null;
			Content.Clear();
			return Result.Success;
		}

		public Result SetViewPage(string url, bool b)
		{
			return SetViewPage(url);
		}

		public Result OpenWindow(string url, int width, int height)
		{
			return SetViewPage(url);
		}

		public Result OpenModalWindow(string url, int width, int height, string title)
		{
			WindowTitle = title;
			return SetViewPage(url);
		}

		/// <summary>
		/// Loads a view into the placeholder uccId of the current view; it stays there on later
		/// requests until the view changes.
		/// </summary>
		public Result SwapView(string uccId, string url)
		{
			System.Web.UI.Control holder = FindControl(uccId);
			if (holder == null)
				return new Result(0, ResultSeverity.Error, "No placeholder " + uccId);
			return LoadContent(holder, url);
		}

		/// <summary>
		/// Loads a view into the tab of the tab pane sourceId and makes it the current tab.
		/// </summary>
		public Result FillTab(string sourceId, string tab, string url)
		{
			TabPane pane = FindControl(sourceId) as TabPane;
			TabPage page = pane == null ? null : pane.FindPage(tab);
			if (page == null)
				return new Result(0, ResultSeverity.Error, "No tab " + tab);
			ControlValues[pane.PostName] = page.ID;
			return page.LoadContent(url);
		}

		internal Result LoadContent(System.Web.UI.Control holder, string url)
		{
			Content.Remove(holder.ClientID);
			Content[holder.ClientID] = url;
			m_Page.LoadView(holder, url);
			return InitialLoad(holder.ID);
		}
		#endregion

		#region Children
		public Result CallChildApplet(string moniker, EventDelegate callback, params object[] args)
		{
			VisualApplet child;
			Result result = Create(moniker, this, callback, args, m_Page, out child);
			if (child != null && child.m_sView != null)
				Activate(child);
			return result;
		}

		public Result OpenCustomSearchWindow(EventDelegate callback, bool b1, bool b2, string url)
		{
			return CallChildApplet(m_CUSTOM_SEARCH, callback, b1, b2, url);
		}

		public Result OpenCustomSearchWindow(EventDelegate callback, bool b1, bool b2, string url, DBOperativeCollection filter)
		{
			return CallChildApplet(m_CUSTOM_SEARCH, callback, b1, b2, url, filter);
		}

		public Result CloseModalView()
		{
			return Close(null, null);
		}

		/// <summary>
		/// Closes; with ok the parent's callback gets the result (no arguments when it is null).
		/// </summary>
		public Result CloseModalView(bool ok, object result)
		{
			return Close(ok ? Callback : null, result);
		}

		public Result CloseModalView(EventDelegate callback, object result)
		{
			return Close(callback, result);
		}

		/// <summary>
		/// The callback runs on the parent's next request, when its view is shown again, after
		/// the parent's RetrieveStateSettings.
		/// </summary>
		private Result Close(EventDelegate callback, object result)
		{
			CleanUpStateSettings();
			HttpContext.Current.Session.Remove(m_SESSION_PREFIX + m_Context.InstanceId);
			VisualApplet owner = callback == null ? Parent : (callback.Target as VisualApplet ?? Parent);
			if (callback != null && owner != null)
				owner.Pending.Add(new object[] { callback, result == null ? new object[0] : new object[] { result } });
			Activate(Parent);
			return Result.Success;
		}
		#endregion

		#region Messages and searches
		public Result OpenMessageBox(string msg)
		{
			return OpenMessageBox(msg, CmdShowMessageBox.MessageBoxType.Information, null, null, null, CmdShowMessageBox.MessageBoxButton.OK);
		}

		public Result OpenMessageBox(string msg, CmdShowMessageBox.MessageBoxType type)
		{
			return OpenMessageBox(msg, type, null, null, null, CmdShowMessageBox.MessageBoxButton.OK);
		}

		public Result OpenMessageBox(string msg, CmdShowMessageBox.MessageBoxType type, EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
		{
			return OpenMessageBox(msg, type, null, null, callback, buttons);
		}

		/// <summary>
		/// Shows a box on the current view until one of its buttons is clicked; the callback gets
		/// the button's text ("Yes", "No", "OK").
		/// </summary>
		public Result OpenMessageBox(string msg, CmdShowMessageBox.MessageBoxType type, string title, string x, EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
		{
			MessageBox = new CmdShowMessageBox(title, msg, type, buttons);
			MessageBox.Callback = callback;
			return Result.Success;
		}

		/// <summary>
		/// Callback of a picker opened from a box or a grid cell's lookup: the picked row's key
		/// goes into the box, or into the cell of the grid's new row, that raised it.
		/// </summary>
		public Result SystemPopupClosed(params object[] args)
		{
			GridState picked = args.Length > 0 ? args[0] as GridState : null;
			if (picked == null || picked.SelectedKey == null)
				return Result.Success;
			string[] source = VContext.SourceID.Split('!');
			GridState grid = source.Length > 1 ? GetControlValue(source[0]) as GridState : null;
			if (grid == null)
				return SetControlValue(source[0], picked.SelectedKey);
			grid.SetCellValue("_EDITOR_RECORD_", grid.Columns[source[1]], picked.SelectedKey);
			return Result.Success;
		}

		public static Result OpenMessageBox(string title, string text, Page page)
		{
			return page.AddCommand(new CmdShowMessageBox(title, text, CmdShowMessageBox.MessageBoxType.Information, CmdShowMessageBox.MessageBoxButton.OK));
		}

		public virtual Result GetSearchResults(out DataSetPager pager, DBOperativeCollection select, DBOperativeCollection where)
		{
			return DataSetPager.Search(select, where, out pager);
		}
		#endregion

		#region Runtime
		/// <summary>
		/// The applet whose view the browser shows; it changes when a child opens or closes.
		/// </summary>
		internal static VisualApplet Active
		{
			get { return Find((string)HttpContext.Current.Session[m_SESSION_ACTIVE]); }
		}

		internal static void Activate(VisualApplet applet)
		{
			while (applet != null && applet.Host != null)
				applet = applet.Host;
			HttpContext.Current.Session[m_SESSION_ACTIVE] = applet == null ? null : applet.m_Context.InstanceId;
		}

		internal static VisualApplet Find(string instanceId)
		{
			return instanceId == null ? null : HttpContext.Current.Session[m_SESSION_PREFIX + instanceId] as VisualApplet;
		}

		/// <summary>
		/// Creates the applet named by the moniker: SetDefaultValues, the InitView overload that
		/// fits the arguments, then SaveStateSettings. An applet whose InitView opened no view is
		/// dropped again.
		/// </summary>
		internal static Result Create(string moniker, VisualApplet parent, EventDelegate callback, object[] args, Page page, out VisualApplet applet)
		{
			Type type = typeof(VisualApplet).Assembly.GetType(moniker);
			applet = (VisualApplet)Activator.CreateInstance(type);
			System.Web.SessionState.HttpSessionState session = HttpContext.Current.Session;
			int next = (session[m_SESSION_NEXT] == null ? 0 : (int)session[m_SESSION_NEXT]) + 1;
			session[m_SESSION_NEXT] = next;
			applet.m_Context = new AppletContext(next.ToString());
			applet.Parent = parent;
			applet.Callback = callback;
			applet.m_Page = page;
			session[m_SESSION_PREFIX + next] = applet;
			Result result = applet.SetDefaultValues();
			object[] values = args ?? new object[0];
			MethodInfo init = FindMethod(type, "InitView", ref values) ?? FindMethod(type, "InitViewEx", ref values);
			result += (Result)init.Invoke(applet, values);
			applet.SaveStateSettings();
			applet.SaveStateSettings(true);
			if (applet.m_sView == null && applet.Host == null)
			{
				session.Remove(m_SESSION_PREFIX + next);
				applet = null;
			}
			return result;
		}

		/// <summary>
		/// The public method of that name whose parameters take the values (text is converted for
		/// a number parameter); with no fit, trailing values are dropped until one fits. A method
		/// taking params object[] takes all the values.
		/// </summary>
		internal static MethodInfo FindMethod(Type type, string name, ref object[] values)
		{
			for (int count = values.Length; count >= 0; count--)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
				{
					ParameterInfo[] parameters = method.GetParameters();
					if (method.Name != name)
						continue;
					if (parameters.Length == 1 && parameters[0].IsDefined(typeof(ParamArrayAttribute), false))
					{
						values = new object[] { values };
						return method;
					}
					object[] converted = new object[count];
					bool fits = parameters.Length == count;
					for (int i = 0; i < count && fits; i++)
					{
						Type wanted = parameters[i].ParameterType;
						converted[i] = values[i];
						if (values[i] == null)
							fits = !wanted.IsValueType;
						else if (!wanted.IsInstanceOfType(values[i]))
						{
							fits = values[i] is string && wanted.IsValueType;
							if (fits)
								converted[i] = Component.ToType(values[i], wanted);
						}
					}
					if (fits)
					{
						values = converted;
						return method;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Calls the rule (a public method) of that name; its Result is the answer.
		/// </summary>
		internal Result Invoke(string name, params object[] args)
		{
			MethodInfo method = FindMethod(GetType(), name, ref args);
			if (method == null)
				return new Result(0, ResultSeverity.Error, "No rule " + name);
			return method.Invoke(this, args) as Result ?? Result.Success;
		}

		/// <summary>
		/// The applet shown in a slot of this applet's view (see AppletHost).
		/// </summary>
		internal virtual VisualApplet Embedded(string slot)
		{
			return null;
		}

		/// <summary>
		/// The controls of the current page that belong to this applet.
		/// </summary>
		internal System.Collections.Generic.List<T> Controls<T>() where T : AppletControl
		{
			System.Collections.Generic.List<T> controls = Page.FindAll<T>(m_Page);
			controls.RemoveAll(delegate(T control) { return control.Applet != this; });
			return controls;
		}

		internal Result Retrieve()
		{
			return RetrieveStateSettings();
		}

		internal void Save()
		{
			SaveStateSettings();
			SaveStateSettings(true);
		}

		/// <summary>
		/// InitialLoad on the view's first display (not on the request that changed the view, whose
		/// page is the old one), then the callbacks of children that closed.
		/// </summary>
		internal Result Show()
		{
			Result result = Result.Success;
			if (m_sShownView != m_sView && ViewUrl == m_Page.Request.Path + "?aid=" + m_Page.Request.QueryString["aid"])
			{
				m_sShownView = m_sView;
				result += InitialLoad();
			}
			while (Pending.Count > 0)
			{
				object[] pending = (object[])Pending[0];
				Pending.RemoveAt(0);
				result += RetrieveStateSettings();
				result += ((EventDelegate)pending[0])((object[])pending[1]);
				SaveStateSettings();
			}
			return result;
		}
		#endregion
	}
}
