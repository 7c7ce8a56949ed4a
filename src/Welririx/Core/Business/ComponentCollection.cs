using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Welririx.Core.Business
{
	/// <summary>
	/// The child rows of a parent component whose reference (BackRef) points at the parent. The
	/// rows of a saved parent are loaded on first use; those of an unsaved parent, or of a
	/// collection made on its own, are kept in memory. Adding an item points it at the parent.
	/// </summary>
	public class ComponentCollection<T> : Component, IComponentCollection, IEnumerable<T> where T : class, IComponent
	{
		#region Fields
		private List<T> m_Items;
		private Component m_Parent;
		private string m_sBackRef;
		#endregion

		#region Properties
		internal override Type ItemClass
		{
			get { return ClassOf(typeof(T)); }
		}

		internal override string BackRef
		{
			get { return m_sBackRef; }
		}

		private List<T> Items
		{
			get
			{
				if (m_Items == null)
				{
					m_Items = new List<T>();
					if (m_Parent != null && m_Parent.IsLoaded)
						Load();
				}
				return m_Items;
			}
		}

		public int Count
		{
			get { return Items.Count; }
		}

		public T this[int index]
		{
			get { return Items[index]; }
		}
		#endregion

		#region Methods
		internal override void Attach(Component parent, string backRef)
		{
			m_Parent = parent;
			m_sBackRef = backRef ?? ClassMap.Of(ItemClass).BackRef(parent.GetType()).Name;
		}

		internal override void Reset()
		{
			m_Items = null;
		}

		public Result Add(T item)
		{
			Items.Add(item);
			if (m_Parent != null)
				((Component)(object)item).SetRef(m_Parent, m_sBackRef);
			return Result.Success;
		}

		public Result Remove(IComponent item)
		{
			Items.Remove((T)item);
			return Result.Success;
		}

		public Result RemoveAt(int index)
		{
			Items.RemoveAt(index);
			return Result.Success;
		}

		/// <summary>
		/// Creates an item pointing at the parent and adds it.
		/// </summary>
		public IComponent NewChild()
		{
			T item = (T)Activator.CreateInstance(ItemClass);
			Add(item);
			return item;
		}

		/// <summary>
		/// Finds the item whose primary key reads as key (text or number alike), or the item that
		/// is the key (a grid keys a row not saved yet by its item).
		/// </summary>
		public Result FindByKey(object key, out IComponent item)
		{
			item = Items.Find(i => i == key || Convert.ToString(i.PrimaryKey) == Convert.ToString(key));
			return item == null ? Result.NoDataFound : Result.Success;
		}

		/// <summary>
		/// Reloads the rows pointing at the parent.
		/// </summary>
		public override Result Load()
		{
			m_Items = new List<T>();
			if (m_Parent == null)
				return Result.Success;
			DataTable table;
			Result result = Query(ClassMap.Of(ItemClass), m_sBackRef + "=@p0", new object[] { m_Parent.PrimaryKey }, out table);
			if (result.IsSuccess)
			{
				foreach (DataRow row in table.Rows)
				{
					Component item = (Component)Activator.CreateInstance(ItemClass);
					item.Fill(row);
					item.SetRef(m_Parent, m_sBackRef);
					m_Items.Add((T)(object)item);
				}
			}
			return result;
		}

		internal override Result LoadFor(Component owner)
		{
			Attach(owner, null);
			return Load();
		}

		/// <summary>
		/// Adds every item in use, each pointing at the parent.
		/// </summary>
		public override Result Add()
		{
			Result result = Result.Success;
			foreach (T item in m_Items ?? new List<T>())
			{
				if (m_Parent != null)
					((Component)(object)item).SetRef(m_Parent, m_sBackRef);
				result += item.Add();
			}
			return result;
		}

		public IEnumerator<T> GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
		#endregion
	}

	/// <summary>
	/// A collection of agency extension components.
	/// </summary>
	public class EnhancedComponentCollection : ComponentCollection<IEnhancedComponent>, IEnhancedComponentCollection
	{
	}
}
