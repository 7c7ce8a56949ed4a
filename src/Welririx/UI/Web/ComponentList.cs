using System.Collections;
using System.Collections.Specialized;
using Welririx.Core.Business;

namespace Welririx.UI.Web
{
	/// <summary>
	/// The components of an applet by id; bound controls name them by the first part of their
	/// Bind path.
	/// </summary>
	public class ComponentList : IEnumerable
	{
		private OrderedDictionary m_Items = new OrderedDictionary();

		public void Add(IComponent comp, string id)
		{
			m_Items[id] = comp;
		}

		public void Add(string id, IComponent comp)
		{
			m_Items[id] = comp;
		}

		/// <summary>
		/// Creates the component named by the moniker.
		/// </summary>
		public void Add(string moniker, string id)
		{
			m_Items[id] = VisualApplet.CreateComponent(moniker);
		}

		public IComponent GetByID(string id)
		{
			return (IComponent)m_Items[id];
		}

		public T GetById<T>(string id)
		{
			return (T)GetByID(id);
		}

		public void Remove(IComponent comp, string id)
		{
			m_Items.Remove(id);
		}

		public void Clear()
		{
			m_Items.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return m_Items.GetEnumerator();
		}
	}

	public class BusObjPageItem
	{
		public readonly string Page;
		public readonly string Moniker;
		public readonly string Bind;

		public BusObjPageItem(string page, string moniker, string bind)
		{
			Page = page;
			Moniker = moniker;
			Bind = bind;
		}
	}

	/// <summary>
	/// The main components of a view: which page shows which component under which bind id.
	/// </summary>
	public class BusObjPageCollection : System.Collections.Generic.List<BusObjPageItem>
	{
	}
}
