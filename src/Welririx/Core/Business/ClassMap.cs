using System;
using System.Collections.Generic;
using System.Reflection;

namespace Welririx.Core.Business
{
	/// <summary>
	/// Marks the properties that make up a component's primary key. A single int key is given by
	/// the store when the component is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public sealed class KeyAttribute : Attribute
	{
	}

	/// <summary>
	/// How a component class maps to its table, read once by reflection: the table is named
	/// after the class right below Component; a scalar property with a setter is a column of the
	/// same name; a property holding another component is a column with that component's key;
	/// a collection property is the child rows that point back at the component.
	/// </summary>
	internal sealed class ClassMap
	{
		#region Fields
		private static readonly Dictionary<Type, ClassMap> m_Maps = new Dictionary<Type, ClassMap>();

		public readonly Type Type;
		public readonly string Table;
		public readonly List<PropertyInfo> Columns = new List<PropertyInfo>();
		public readonly List<PropertyInfo> Keys = new List<PropertyInfo>();
		public readonly List<PropertyInfo> Collections = new List<PropertyInfo>();
		#endregion

		#region Constructors
		private ClassMap(Type type)
		{
			Type = type;
			Stack<Type> types = new Stack<Type>();
			for (Type t = type; t != typeof(Component); t = t.BaseType)
				types.Push(t);
			Table = types.Peek().Name;
			foreach (Type t in types)
			{
				foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (p.GetGetMethod() == null || p.GetIndexParameters().Length > 0)
						continue;
					if (typeof(IComponentCollection).IsAssignableFrom(p.PropertyType))
						Collections.Add(p);
					else if (p.GetSetMethod() != null && (IsScalar(p.PropertyType) || typeof(Component).IsAssignableFrom(Component.ClassOf(p.PropertyType))))
					{
						Columns.Add(p);
						if (p.IsDefined(typeof(KeyAttribute), true))
							Keys.Add(p);
					}
				}
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// True when the key is one int that the store assigns.
		/// </summary>
		public bool AutoKey
		{
			get { return Keys.Count == 1 && Keys[0].PropertyType == typeof(int); }
		}

		/// <summary>
		/// The key property another component stores when it refers to this one: the last key
		/// property (Code for a code, whose Kind is fixed by the referring property).
		/// </summary>
		public PropertyInfo RefKey
		{
			get { return Keys.Count > 0 ? Keys[Keys.Count - 1] : null; }
		}
		#endregion

		#region Methods
		public static ClassMap Of(Type type)
		{
			lock (m_Maps)
			{
				ClassMap map;
				if (!m_Maps.TryGetValue(type, out map))
					m_Maps[type] = map = new ClassMap(type);
				return map;
			}
		}

		public static bool IsScalar(Type type)
		{
			return type.IsValueType || type == typeof(string);
		}

		public PropertyInfo Find(string name)
		{
			return Columns.Find(p => p.Name == name) ?? Collections.Find(p => p.Name == name);
		}

		/// <summary>
		/// The first reference property that can hold a component of the parent's type.
		/// </summary>
		public PropertyInfo BackRef(Type parent)
		{
			return Columns.Find(p => !IsScalar(p.PropertyType) && p.PropertyType.IsAssignableFrom(parent));
		}
		#endregion
	}
}
