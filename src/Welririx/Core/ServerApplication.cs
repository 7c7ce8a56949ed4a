using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Core
{
	/// <summary>
	/// Site-wide settings, texts and component services.
	/// </summary>
	public static class ServerApplication
	{
		#region Fields
		private static readonly SystemConfig m_SysConfig = new SystemConfig();
		private static readonly LocalStrings m_Strings = new LocalStrings();
		#endregion

		#region Properties
		public static SystemConfig SysConfig
		{
			get { return m_SysConfig; }
		}

		public static LocalStrings Strings
		{
			get { return m_Strings; }
		}
		#endregion

		#region Methods
		public static DateTime GetDateNow()
		{
			return DateTime.Today;
		}

		/// <summary>
		/// Creates the class of an interface: the same name without the leading I, in the same
		/// namespace.
		/// </summary>
		public static T NewComponent<T>()
		{
			return (T)Activator.CreateInstance(Component.ClassOf(typeof(T)));
		}

		/// <summary>
		/// The agency extensions of a page, from the AgencyPageExtension table.
		/// </summary>
		public static Result GetPageExtensionCollection(string module, string applet, string page, out AgencyPageExtensionColl coll)
		{
			DataTable table;
			Result result = DataProvider.Current.Query("SELECT ChildMoniker, ParentProperty FROM AgencyPageExtension WHERE Module=@p0 AND Applet=@p1 AND Page=@p2",
				new object[] { module, applet, page }, out table);
			coll = new AgencyPageExtensionColl();
			foreach (DataRow row in table.Rows)
				coll.Add(new AgencyPageExtension((string)row[0], (string)row[1]));
			return result;
		}

		/// <summary>
		/// Creates the component named by childMoniker and loads the one belonging to owner.
		/// </summary>
		public static Result LoadPersonalizedComponent(string childMoniker, IComponent owner, ref IEnhancedComponent comp)
		{
			Component component = (Component)Activator.CreateInstance(typeof(Component).Assembly.GetType(childMoniker, true));
			comp = component;
			return component.LoadFor((Component)owner);
		}
		#endregion
	}

	/// <summary>
	/// The site's configuration from Web.config.
	/// </summary>
	public class SystemConfig
	{
		/// <summary>
		/// The appSetting "Culture", en-US when not set.
		/// </summary>
		public CultureInfo Culture
		{
			get { return CultureInfo.GetCultureInfo(ConfigurationManager.AppSettings["Culture"] ?? "en-US"); }
		}
	}
}
