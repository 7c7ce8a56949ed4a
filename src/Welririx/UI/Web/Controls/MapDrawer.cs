using System.Collections.Specialized;
using System.Data;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.UI.Web.Controls
{
	/// <summary>
	/// Stand-in for the GIS map, which cannot be drawn here: it lists the addresses to pick, and
	/// its Select and Remove buttons give the picked addresses, as a ComponentList, to the
	/// applet's OnSelectFromMapDrawer or OnRemoveFromMapDrawer (shown only where the applet has
	/// them).
	/// </summary>
	public class MapDrawer : AppletControl
	{
		private static readonly string[] m_COLUMNS = { "Address.StreetNumber", "Address.StreetDirection", "Address.StreetName", "Address.StreetType", "Address.City" };

		internal override void ReadPost(NameValueCollection form)
		{
			Applet.ControlValues[PostName] = form.GetValues(PostName + "$sel") ?? new string[0];
		}

		internal override Result Raise(string evt, string rule, string arg)
		{
			ComponentList picked = new ComponentList();
			foreach (string key in (string[])Applet.ControlValues[PostName])
			{
				IComponent address = Applet.NewComponent("Welririx.Property.Address");
				address.SetProperty("AddressKey", key);
				address.Load();
				picked.Add(address, key);
			}
			return Applet.Invoke(rule, picked);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			DBOperativeCollection select = new DBOperativeCollection();
			foreach (string column in m_COLUMNS)
				select.Add(new IDOperativeByCommonID("Property", column));
			DataSetPager pager;
			DataSetPager.Search(select, new DBOperativeCollection(), out pager);
			writer.Write("<div class=\"w-map\" id=\"{0}\">", ClientID);
			foreach (DataRow row in pager.Tables[0].Rows)
			{
				writer.Write("<label><input type=\"checkbox\" name=\"{0}$sel\" value=\"{1}\"/>", PostName, row[0]);
				foreach (string column in m_COLUMNS)
					writer.Write(" {0}", Encode(row[column]));
				writer.Write("</label><br/>");
			}
			foreach (string rule in new string[] { "OnSelectFromMapDrawer", "OnRemoveFromMapDrawer" })
			{
				if (Applet.GetType().GetMethod(rule) != null)
					writer.Write("<input type=\"button\" value=\"{0}\" onclick=\"{1}\"/>", rule == "OnSelectFromMapDrawer" ? "Select" : "Remove", Post(rule, "", "map"));
			}
			writer.Write("</div>");
		}
	}
}
