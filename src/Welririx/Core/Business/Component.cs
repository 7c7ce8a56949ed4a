using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
	/// <summary>
	/// Base of every business object. Its table, columns, key and child collections come from
	/// the class's public properties (see ClassMap). A property holding another component is
	/// never null: an empty one is made on first use, and one that has a key is loaded then.
	/// A collection of a saved component is loaded on first use; that of an unsaved one lives in
	/// memory until the component is added.
	/// </summary>
	public abstract class Component : IEnhancedComponent
	{
		#region Fields
		private const long m_NOPROPERTY = 6001;

		private readonly Dictionary<string, Component> m_Refs = new Dictionary<string, Component>();
		private readonly Dictionary<string, Component> m_Colls = new Dictionary<string, Component>();
		private bool m_bLoaded;
		private object m_oTriedKey;
		#endregion

		#region Constructors
		protected Component()
		{
			SetDefaultValues();
		}
		#endregion

		#region Properties
		internal ClassMap Map
		{
			get { return ClassMap.Of(GetType()); }
		}

		/// <summary>
		/// The key value; a key of several properties is their values joined with "|".
		/// </summary>
		public object PrimaryKey
		{
			get
			{
				List<PropertyInfo> keys = Map.Keys;
				return keys.Count == 1 ? ColumnValue(keys[0]) : string.Join("|", keys.Select(ColumnValue));
			}
		}

		public bool IsLoaded
		{
			get { return m_bLoaded; }
		}

		/// <summary>
		/// When set, Add also adds the items of the child collections.
		/// </summary>
		public bool ProcessCollectionsRecursively { get; set; }

		/// <summary>
		/// Collections are never paged here; the flag is only kept for the callers that set it.
		/// </summary>
		public bool CollectionAutoPage { get; set; }

		private static DataProvider Provider
		{
			get { return User.Current.GetProvider(); }
		}

		private object RefKeyValue
		{
			get { return Map.RefKey == null ? null : ColumnValue(Map.RefKey); }
		}
		#endregion

		#region Collection hooks
		/// <summary>
		/// The class of a collection's items; null for a component that is not a collection.
		/// </summary>
		internal virtual Type ItemClass
		{
			get { return null; }
		}

		/// <summary>
		/// The property of a collection's items that points back at the collection's parent.
		/// </summary>
		internal virtual string BackRef
		{
			get { return null; }
		}

		internal virtual void Attach(Component parent, string backRef)
		{
		}

		internal virtual void Reset()
		{
		}
		#endregion

		#region Property paths
		/// <summary>
		/// Reads a dotted path such as "Address.AddressKey"; null when a part does not exist.
		/// </summary>
		public object GetProperty(string path)
		{
			object o = this;
			foreach (string name in path.Split('.'))
			{
				PropertyInfo p = o == null ? null : o.GetType().GetProperty(name);
				if (p == null)
					return null;
				o = p.GetValue(o, null);
			}
			return o;
		}

		public T GetProperty<T>(string path)
		{
			return (T)GetProperty(path);
		}

		/// <summary>
		/// Writes a dotted path, converting the value to the property's type: empty text gives
		/// the type's default (DateTime.MinValue for dates).
		/// </summary>
		public Result SetProperty(string path, object value)
		{
			int dot = path.LastIndexOf('.');
			object owner = dot < 0 ? this : GetProperty(path.Substring(0, dot));
			PropertyInfo p = owner == null ? null : owner.GetType().GetProperty(path.Substring(dot + 1));
			if (p == null || p.GetSetMethod() == null)
				return new Result(this, m_NOPROPERTY, ResultSeverity.Error, GetType().Name + " has no property " + path + " to set.");
			try
			{
				p.SetValue(owner, ToType(value, p.PropertyType), null);
			}
			catch (Exception ex)
			{
				return new Result(m_NOPROPERTY, ResultSeverity.Error, ex);
			}
			return Result.Success;
		}

		/// <summary>
		/// The getter of a property that holds another component.
		/// </summary>
		protected T Ref<T>([CallerMemberName] string name = null)
		{
			Component c;
			if (!m_Refs.TryGetValue(name, out c) || c == null)
				m_Refs[name] = c = NewRef(Map.Find(name));
			object key = c.RefKeyValue;
			if (!IsEmptyValue(key) && !key.Equals(c.m_oTriedKey))
				c.LoadByKey();
			return (T)(object)c;
		}

		/// <summary>
		/// The setter of a property that holds another component. The component is taken as it is
		/// (such as a parcel not saved yet under the marker key 1): it is loaded by its key only
		/// once that key changes.
		/// </summary>
		protected internal void SetRef(object value, [CallerMemberName] string name = null)
		{
			Component c = (Component)value;
			if (c != null)
				c.m_oTriedKey = c.RefKeyValue;
			m_Refs[name] = c;
		}

		/// <summary>
		/// The getter of a collection property; backRef names the items' property pointing at
		/// this component when the first one of its type is not the right one.
		/// </summary>
		protected C Coll<C>(string backRef = null, [CallerMemberName] string name = null) where C : Component, new()
		{
			Component c;
			if (!m_Colls.TryGetValue(name, out c))
			{
				m_Colls[name] = c = new C();
				c.Attach(this, backRef);
			}
			return (C)c;
		}

		private Component NewRef(PropertyInfo p)
		{
			Component c = (Component)Activator.CreateInstance(ClassOf(p.PropertyType));
			ComponentCode code = c as ComponentCode;
			if (code != null && code.Kind.Length == 0)
				code.Kind = ComponentCode.KindOf(GetType(), p.Name);
			return c;
		}

		/// <summary>
		/// A column's value: a scalar property's value, or the key of the referenced component
		/// (null when it has none).
		/// </summary>
		private object ColumnValue(PropertyInfo p)
		{
			if (ClassMap.IsScalar(p.PropertyType))
				return p.GetValue(this, null);
			Component c;
			object key = m_Refs.TryGetValue(p.Name, out c) && c != null ? c.RefKeyValue : null;
			return IsEmptyValue(key) ? null : key;
		}

		/// <summary>
		/// Copies one column's value to target; a referenced component is copied by its key.
		/// </summary>
		internal void CopyValue(PropertyInfo p, Component target)
		{
			if (ClassMap.IsScalar(p.PropertyType))
				p.SetValue(target, p.GetValue(this, null), null);
			else
			{
				Component c = target.NewRef(p);
				object key = ColumnValue(p);
				if (key != null)
					c.Map.RefKey.SetValue(c, key, null);
				target.m_Refs[p.Name] = c;
			}
		}

		/// <summary>
		/// Copies every column but a store-given key and the named property.
		/// </summary>
		internal void CopyTo(Component target, string except)
		{
			ClassMap map = Map;
			foreach (PropertyInfo p in map.Columns)
				if (p.Name != except && !(map.AutoKey && p == map.Keys[0]))
					CopyValue(p, target);
		}

		/// <summary>
		/// Copies the items of the child collections to the matching collections of clone, each
		/// copy pointing at clone. With a rule, only the collections it names are copied, and a
		/// child rule's handler is called for each copy, which its list collects.
		/// </summary>
		protected Result CopyCollections(Component clone, CloningRule rule)
		{
			Result result = Result.Success;
			foreach (PropertyInfo p in Map.Collections)
			{
				CloningRule child = rule == null ? null : rule.Children.Find(c => c.Name == p.Name);
				if (rule != null && child == null)
					continue;
				Component from = (Component)p.GetValue(this, null);
				IComponentCollection to = (IComponentCollection)p.GetValue(clone, null);
				foreach (Component item in (IEnumerable)from)
				{
					Component copy = (Component)to.NewChild();
					item.CopyTo(copy, from.BackRef);
					if (child != null && child.Handler != null)
					{
						result += child.Handler(this, copy, clone);
						child.Records.Add(copy);
					}
				}
			}
			return result;
		}
		#endregion

		#region Store
		public virtual Result SetDefaultValues()
		{
			foreach (PropertyInfo p in Map.Columns)
				if (ClassMap.IsScalar(p.PropertyType))
					p.SetValue(this, ToType(null, p.PropertyType), null);
			m_Refs.Clear();
			m_Colls.Clear();
			m_bLoaded = false;
			m_oTriedKey = null;
			return Result.Success;
		}

		public virtual Result Load()
		{
			return LoadByKey();
		}

		public virtual Result LoadByKey()
		{
			return LoadWhere(KeyWhere(0), Map.Keys.Select(ColumnValue).ToArray());
		}

		/// <summary>
		/// Loads by the business id, the property named after the class with "ID" (ParcelID);
		/// by the key when the class has none.
		/// </summary>
		public virtual Result LoadByID()
		{
			PropertyInfo id = Map.Find(GetType().Name + "ID");
			return id == null ? LoadByKey() : LoadWhere(id.Name + "=@p0", id.GetValue(this, null));
		}

		/// <summary>
		/// Sets the single key, then loads by it.
		/// </summary>
		internal Result LoadByPrimaryKey(object key)
		{
			PropertyInfo p = Map.Keys[0];
			p.SetValue(this, ToType(key, p.PropertyType), null);
			return LoadByKey();
		}

		/// <summary>
		/// Loads the first row matching condition, whose values are @p0, @p1, …; NoDataFound
		/// leaves the values as they were.
		/// </summary>
		protected Result LoadWhere(string condition, params object[] values)
		{
			DataTable table;
			m_oTriedKey = RefKeyValue;
			Result result = Query(Map, condition + " LIMIT 1", values, out table);
			if (!result.IsSuccess)
				return result;
			m_bLoaded = table.Rows.Count > 0;
			if (!m_bLoaded)
				return Result.NoDataFound;
			Fill(table.Rows[0]);
			return result;
		}

		/// <summary>
		/// Loads the component that belongs to owner: the one whose reference points at it.
		/// </summary>
		internal virtual Result LoadFor(Component owner)
		{
			PropertyInfo p = Map.BackRef(owner.GetType());
			SetRef(owner, p.Name);
			return LoadWhere(p.Name + "=@p0", owner.PrimaryKey);
		}

		internal void Fill(DataRow row)
		{
			foreach (PropertyInfo p in Map.Columns)
			{
				object value = row[p.Name];
				if (ClassMap.IsScalar(p.PropertyType))
					p.SetValue(this, ToType(value, p.PropertyType), null);
				else
				{
					Component c = NewRef(p);
					PropertyInfo key = c.Map.RefKey;
					key.SetValue(c, ToType(value, key.PropertyType), null);
					m_Refs[p.Name] = c;
				}
			}
			m_bLoaded = true;
			m_oTriedKey = RefKeyValue;
			foreach (Component c in m_Colls.Values)
				c.Reset();
		}

		/// <summary>
		/// NoDataFound when the row is not in the store.
		/// </summary>
		public Result Inquire()
		{
			DataTable table;
			Result result = Query(Map, KeyWhere(0), Map.Keys.Select(ColumnValue).ToArray(), out table);
			return result.IsSuccess && table.Rows.Count == 0 ? Result.NoDataFound : result;
		}

		/// <summary>
		/// Adds the row; a single int key is given by the store. With
		/// ProcessCollectionsRecursively the items of the collections in use are added too.
		/// </summary>
		public virtual Result Add()
		{
			ClassMap map = Map;
			List<PropertyInfo> columns = map.Columns.FindAll(p => !(map.AutoKey && p == map.Keys[0]));
			long key;
			Result result = Provider.Insert("INSERT INTO " + map.Table + " (" + string.Join(",", columns.Select(p => p.Name))
				+ ") VALUES (" + string.Join(",", columns.Select((p, i) => "@p" + i)) + ")", Values(columns), out key);
			if (!result.IsSuccess)
				return result;
			if (map.AutoKey)
				map.Keys[0].SetValue(this, (int)key, null);
			m_bLoaded = true;
			m_oTriedKey = RefKeyValue;
			if (ProcessCollectionsRecursively)
				foreach (Component c in m_Colls.Values)
					result += c.Add();
			return result;
		}

		public virtual Result Update()
		{
			List<PropertyInfo> columns = Map.Columns.Except(Map.Keys).ToList();
			return Execute("UPDATE " + Map.Table + " SET " + string.Join(",", columns.Select((p, i) => p.Name + "=@p" + i))
				+ " WHERE " + KeyWhere(columns.Count), Values(columns.Concat(Map.Keys)));
		}

		public virtual Result Delete()
		{
			return Execute("DELETE FROM " + Map.Table + " WHERE " + KeyWhere(0), Values(Map.Keys));
		}

		/// <summary>
		/// Points this row at a new parent through the reference that can hold it; asNew also
		/// drops a store-given key, so that Add stores the row as a new one.
		/// </summary>
		public Result LinkToParent(Component parent, bool asNew)
		{
			PropertyInfo p = Map.BackRef(parent.GetType());
			if (p == null)
				return new Result(this, m_NOPROPERTY, ResultSeverity.Error, GetType().Name + " cannot point at a " + parent.GetType().Name + ".");
			SetRef(parent, p.Name);
			if (asNew)
			{
				if (Map.AutoKey)
					Map.Keys[0].SetValue(this, 0, null);
				m_bLoaded = false;
			}
			return Result.Success;
		}

		public SchemaTable GetTheSchemaTable()
		{
			return new SchemaTable(Map.Columns.Select(p => p.Name));
		}

		/// <summary>
		/// Runs action inside a transaction, committed when it did not fail.
		/// </summary>
		protected Result InTransaction(Func<Result> action)
		{
			Result result = BeginTransaction();
			if (result.IsSuccess)
				result += action();
			return result + (result.HasFailed ? RollBackTransaction() : CommitTransaction());
		}

		/// <summary>
		/// Runs a statement; NoDataFound when it changed no row.
		/// </summary>
		protected static Result Execute(string sql, params object[] values)
		{
			long rows;
			Result result = Provider.Execute(sql, values, out rows);
			return result.IsSuccess && rows == 0 ? Result.NoDataFound : result;
		}

		internal static Result Query(ClassMap map, string condition, object[] values, out DataTable table)
		{
			return Provider.Query("SELECT * FROM " + map.Table + " WHERE " + condition, values, out table);
		}

		private string KeyWhere(int first)
		{
			return string.Join(" AND ", Map.Keys.Select((p, i) => p.Name + "=@p" + (first + i)));
		}

		private object[] Values(IEnumerable<PropertyInfo> columns)
		{
			return columns.Select(ColumnValue).ToArray();
		}
		#endregion

		#region Transactions
		public Result BeginTransaction()
		{
			return Provider.BeginTransaction();
		}

		public Result CommitTransaction()
		{
			return Provider.Commit();
		}

		public Result RollBackTransaction()
		{
			return Provider.Rollback();
		}
		#endregion

		#region Values
		/// <summary>
		/// Null, DBNull and DateTime.MinValue: the values stored as NULL.
		/// </summary>
		public static bool IsNullRecValue(object value)
		{
			return value == null || value is DBNull || (value is DateTime && (DateTime)value == DateTime.MinValue);
		}

		/// <summary>
		/// A null record value, empty text or a zero number.
		/// </summary>
		public static bool IsEmptyValue(object value)
		{
			return IsNullRecValue(value) || "".Equals(value) || 0.Equals(value);
		}

		/// <summary>
		/// The class behind a property type: the type itself, or for an interface the class of
		/// the same name without the leading I in the same namespace.
		/// </summary>
		internal static Type ClassOf(Type type)
		{
			return type.IsInterface ? type.Assembly.GetType(type.Namespace + "." + type.Name.Substring(1)) : type;
		}

		internal static object ToType(object value, Type type)
		{
			string text = value as string;
			if (text != null && type != typeof(string))
			{
				if (text.Trim().Length == 0)
					value = null;
				else if (type == typeof(bool))
					return Converter.StringToBoolean(text);
			}
			if (IsNullRecValue(value))
				return type == typeof(string) ? "" : type.IsValueType ? Activator.CreateInstance(type) : null;
			if (type.IsInstanceOfType(value))
				return value;
			return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
