using System;
using System.Collections;
using System.IO;
using System.Web;

namespace Welririx.Core
{
	/// <summary>
	/// The texts of the applets, read once from App_Data/LocalStrings.txt of the site: one
	/// "ClassName.Id=Text" per line. An applet also finds the texts of its base classes.
	/// </summary>
	public class LocalStrings
	{
		private const string m_FILE = "App_Data/LocalStrings.txt";
		private Hashtable m_htTexts;

		private Hashtable Texts
		{
			get
			{
				if (m_htTexts == null)
				{
					Hashtable texts = new Hashtable();
					string path = Path.Combine(HttpRuntime.AppDomainAppPath ?? "", m_FILE);
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int pos = line.IndexOf('=');
							if (pos > 0 && !line.StartsWith("#"))
								texts[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
						}
					}
					m_htTexts = texts;
				}
				return m_htTexts;
			}
		}

		/// <summary>
		/// Puts the owner's text for id into text; an id with no text leaves text as it was.
		/// </summary>
		public Result LoadLocalString(ref string text, object owner, string id)
		{
			for (Type type = owner.GetType(); type != null; type = type.BaseType)
			{
				string found = (string)Texts[type.Name + "." + id];
				if (found != null)
				{
					text = found;
					break;
				}
			}
			return Result.Success;
		}
	}
}
