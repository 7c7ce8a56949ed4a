// Stand-in for the sign-in: there is no sign-in here. The current user has the access codes of the
// appSetting "AccessCodes" of Web.config.
using System;
using System.Configuration;
using System.Linq;
using Welririx.Core.Data;

namespace Welririx.Core
{
	/// <summary>
	/// The signed-in user: its access codes and data provider. No licence exists.
	/// </summary>
	public class User
	{
		#region Fields
		private static readonly User m_Current = new User();
		private readonly int[] m_AccessCodes;
		#endregion

		private User()
		{
			m_AccessCodes = (ConfigurationManager.AppSettings["AccessCodes"] ?? "").Split(',')
				.Where(code => code.Trim().Length > 0).Select(code => int.Parse(code.Trim())).ToArray();
		}

		#region Properties
		public static User Current
		{
			get { return m_Current; }
		}
		#endregion

		#region Methods
		public bool HasAccess(int code)
		{
			return m_AccessCodes.Contains(code);
		}

		/// <summary>
		/// Always false: no licensed module is part of this site.
		/// </summary>
		public bool HasLicense(string module)
		{
			return false;
		}

		public DataProvider GetProvider()
		{
			return DataProvider.Current;
		}
		#endregion
	}
}
