using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;
using Xunit;

namespace Welririx.Tests
{
	/// <summary>
	/// Starts the site with ./run.sh on a free port and a fresh database, and stops it.
	/// </summary>
	public class SiteFixture : IDisposable
	{
		public readonly string Url;
		public readonly string Database = Path.Combine(Path.GetTempPath(), "welririx-" + Guid.NewGuid().ToString("N") + ".db");
		private readonly Process m_Site;

		public SiteFixture()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port % 20000 + 20000;
			listener.Stop();
			Url = "http://127.0.0.1:" + port;
			ProcessStartInfo start = new ProcessStartInfo("bash", "run.sh") { WorkingDirectory = Repo, UseShellExecute = false, RedirectStandardOutput = true };
			start.EnvironmentVariables["PORT"] = port.ToString();
			start.EnvironmentVariables["SKIP_BUILD"] = "1";
			start.EnvironmentVariables["WELRIRIX_DATABASE"] = Database;
			m_Site = Process.Start(start);
			m_Site.StandardOutput.ReadLine();
		}

		public static string Repo
		{
			get
			{
				string dir = AppDomain.CurrentDomain.BaseDirectory;
				while (!File.Exists(Path.Combine(dir, "run.sh")))
					dir = Path.GetDirectoryName(dir.TrimEnd('/'));
				return dir;
			}
		}

		/// <summary>
		/// The first column of the first row of a statement on the site's database (values are
		/// @p0, @p1, …).
		/// </summary>
		public object Scalar(string sql, params object[] values)
		{
			using (SqliteConnection connection = new SqliteConnection("Data Source=" + Database))
			{
				connection.Open();
				SqliteCommand command = new SqliteCommand(sql, connection);
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				return command.ExecuteScalar();
			}
		}

		/// <summary>
		/// Stores a current parcel, version 1, and gives its key.
		/// </summary>
		public int AddParcel(string parcelId, string name = null, string expireDate = null)
		{
			return Convert.ToInt32(Scalar("INSERT INTO Parcel (ParcelID, Version, IsCurrent, ParcelName, ExpireDate) VALUES (@p0, 1, 1, @p1, @p2); SELECT last_insert_rowid()", parcelId, name, expireDate));
		}

		public void Dispose()
		{
			Process.Start("kill", "-TERM " + m_Site.Id).WaitForExit();
			m_Site.WaitForExit(10000);
			File.Delete(Database);
		}
	}

	[CollectionDefinition("Site")]
	public class SiteCollection : ICollectionFixture<SiteFixture>
	{
	}

	/// <summary>
	/// One user's browser: it keeps the session cookie, reads the form of the page it shows and
	/// posts it back with an event, as the page's script does.
	/// </summary>
	public class Browser
	{
		private readonly HttpClient m_Client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromMinutes(3) };
		private readonly SiteFixture m_Site;
		public string Html;
		public string Url;

		public Browser(SiteFixture site)
		{
			m_Site = site;
		}

		public Browser Get(string path)
		{
			return Show(m_Client.GetAsync(path.StartsWith("http") ? path : m_Site.Url + path).Result);
		}

		/// <summary>
		/// Opens an entry of the start menu.
		/// </summary>
		public Browser Start(string entry)
		{
			return Get("/Default.aspx?start=" + entry);
		}

		/// <summary>
		/// Posts the form with its current values, the given changes (by control id, or by a
		/// field's full name) and the event: the control that raised it, the rule, the argument.
		/// </summary>
		public Browser Post(string source, string rule, string arg = "", string evt = "rule", params string[] changes)
		{
			Dictionary<string, string> form = Form();
			for (int i = 0; i + 1 < changes.Length; i += 2)
			{
				string name = Name(changes[i]);
				if (changes[i + 1] == null)
					form.Remove(name);
				else
					form[name] = changes[i + 1];
			}
			form["__src"] = source == null ? "" : Id(source);
			form["__rule"] = rule;
			form["__arg"] = arg;
			form["__evt"] = evt;
			List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
			foreach (KeyValuePair<string, string> field in form)
			{
				foreach (string value in field.Value.Split('\n'))
					fields.Add(new KeyValuePair<string, string>(field.Key, value));
			}
			return Show(m_Client.PostAsync(Url, new FormUrlEncodedContent(fields)).Result);
		}

		/// <summary>
		/// Clicks a button of the page (by id): its rule with its argument.
		/// </summary>
		public Browser Click(string buttonId, params string[] changes)
		{
			Match button = Regex.Match(Html, "id=\"(\\w*" + buttonId + ")\"[^>]*onclick=\"w_post\\('[^']*','([^']*)','([^']*)','([^']*)'\\)");
			Assert.True(button.Success, "no button " + buttonId + " in " + Url);
			return Post(button.Groups[1].Value, button.Groups[2].Value, button.Groups[3].Value, button.Groups[4].Value, changes);
		}

		/// <summary>
		/// The change that selects rows (by position) of a grid, for Post and Click.
		/// </summary>
		public string[] Select(string gridId, params int[] rows)
		{
			return new string[] { Id(gridId) + "$sel", string.Join("\n", rows) };
		}

		/// <summary>
		/// The full client id of the control whose id ends with id.
		/// </summary>
		public string Id(string id)
		{
			Match match = Regex.Match(Html, "id=\"((\\w*_)?" + Regex.Escape(id) + ")\"");
			return match.Success ? match.Groups[1].Value : id;
		}

		/// <summary>
		/// The value of the text box whose id ends with id.
		/// </summary>
		public string Value(string id)
		{
			Dictionary<string, string> form = Form();
			string value;
			return form.TryGetValue(Name(id), out value) ? WebUtility.HtmlDecode(value) : null;
		}

		public bool Shows(string text)
		{
			return WebUtility.HtmlDecode(Html).Contains(text);
		}

		private string Name(string id)
		{
			return Form().ContainsKey(id) ? id : Id(id);
		}

		private Dictionary<string, string> Form()
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (Match tag in Regex.Matches(Html, "<input\\b[^>]*>|<select\\b.*?</select>", RegexOptions.Singleline))
			{
				Dictionary<string, string> a = new Dictionary<string, string>();
				foreach (Match attribute in Regex.Matches(Regex.Match(tag.Value, "<[^>]*>").Value, "(\\w+)=\"([^\"]*)\""))
					a[attribute.Groups[1].Value] = WebUtility.HtmlDecode(attribute.Groups[2].Value);
				string type, name, value;
				a.TryGetValue("type", out type);
				if (!a.TryGetValue("name", out name) || type == "button" || a.ContainsKey("disabled") || (type == "checkbox" || type == "radio") && !a.ContainsKey("checked"))
					continue;
				if (tag.Value.StartsWith("<select"))
				{
					Match selected = Regex.Match(tag.Value, "<option value=\"([^\"]*)\" selected");
					value = selected.Success ? selected.Groups[1].Value : Regex.Match(tag.Value, "<option value=\"([^\"]*)\"").Groups[1].Value;
				}
				else if (!a.TryGetValue("value", out value))
					value = type == "checkbox" || type == "radio" ? "on" : "";
				if (type == "checkbox" && form.ContainsKey(name))
					value = form[name] + "\n" + value;
				form[name] = WebUtility.HtmlDecode(value);
			}
			return form;
		}

		private Browser Show(HttpResponseMessage response)
		{
			Html = response.Content.ReadAsStringAsync().Result;
			Url = response.RequestMessage.RequestUri.ToString();
			Assert.True(response.IsSuccessStatusCode, Url + ": " + Html);
			return this;
		}
	}
}
