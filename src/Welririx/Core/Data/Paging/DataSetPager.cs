using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Welririx.Core.Business;

namespace Welririx.Core.Data.Paging
{
	/// <summary>
	/// The result of a search: Tables[0] holds the root component's key, then one column per
	/// selected path, each named by its path.
	/// </summary>
	public class DataSetPager : DataSet
	{
		#region Fields
		private const long m_BADSEARCH = 6002;

		// The state of one compilation: the values of @p0, @p1, … and the joined tables.
		private readonly List<object> m_Values = new List<object>();
		private readonly Dictionary<string, string> m_Joins = new Dictionary<string, string>();
		private int m_iAlias;
		#endregion

		/// <summary>
		/// Compiles the terms to one SELECT. A path "Root.A.B" of module M starts at the component
		/// Welririx.M.Root; a part through a reference joins the referenced table, a part through a
		/// collection (in a condition) tests that some child row matches. The where terms are
		/// joined with And; a nested group joins its terms with its inner concatinator and itself
		/// to the terms before it with its outer one. A nested group whose first term goes through
		/// a collection is met by one child row: its terms are tested in one subquery.
		/// </summary>
		public static Result Search(DBOperativeCollection select, DBOperativeCollection where, out DataSetPager pager)
		{
			DataSetPager p = pager = new DataSetPager();
			try
			{
				IDOperativeByCommonID first = Terms(select).Concat(Terms(where)).First();
				string[] root = first.Path.Split('.');
				Type type = typeof(Component).Assembly.GetType("Welririx." + first.Module + "." + root[0], true);
				ClassMap map = ClassMap.Of(type);
				List<string> joins = new List<string>();
				string key = root[0] + "." + map.Keys[0].Name;
				List<string> names = new List<string> { key };
				List<string> columns = new List<string> { "t." + map.Keys[0].Name + " AS \"" + key + "\"" };
				foreach (IDOperativeByCommonID term in select ?? new DBOperativeCollection())
				{
					if (names.Contains(term.Path))
						continue;
					names.Add(term.Path);
					columns.Add(p.Path(map, "t", term.Path.Split('.'), 1, joins, null) + " AS \"" + term.Path + "\"");
				}
				string condition = p.Where(map, "t", 1, where ?? new DBOperativeCollection(), Concatinator.And, joins);
				DataTable table;
				Result result = DataProvider.Current.Query("SELECT DISTINCT " + string.Join(", ", columns) + " FROM " + map.Table + " t" + string.Concat(joins)
					+ (condition == null ? "" : " WHERE " + condition), p.m_Values.ToArray(), out table);
				p.Tables.Add(table);
				return result;
			}
			catch (Exception ex)
			{
				return new Result(m_BADSEARCH, ResultSeverity.Error, ex);
			}
		}

		#region Compiling
		private static IEnumerable<IDOperativeByCommonID> Terms(DBOperativeCollection list)
		{
			foreach (DBOperative term in list ?? new DBOperativeCollection())
			{
				IDOpNestCollection nest = term as IDOpNestCollection;
				foreach (IDOperativeByCommonID id in nest == null ? new[] { (IDOperativeByCommonID)term } : Terms(nest.Collection))
					yield return id;
			}
		}

		private string Where(ClassMap map, string alias, int i, DBOperativeCollection list, Concatinator inner, List<string> joins)
		{
			string sql = null;
			foreach (DBOperative term in list)
			{
				IDOpNestCollection nest = term as IDOpNestCollection;
				IDOperativeByCommonID id = term as IDOperativeByCommonID;
				string condition = nest != null ? Path(map, alias, Terms(nest.Collection).First().Path.Split('.'), i, joins, nest) ?? Where(map, alias, i, nest.Collection, nest.Inner, joins)
					: id.HasCondition ? Path(map, alias, id.Path.Split('.'), i, joins, id) : null;
				if (condition == null)
					continue;
				bool or = (nest != null ? nest.Outer : inner) == Concatinator.Or;
				sql = sql == null ? condition : "(" + sql + (or ? ") OR (" : ") AND (") + condition + ")";
			}
			return sql;
		}

		/// <summary>
		/// The column of path[i..] read from alias, or with a term the condition on it; with a
		/// nested group the condition on it in the first collection on the path, else null.
		/// </summary>
		private string Path(ClassMap map, string alias, string[] path, int i, List<string> joins, DBOperative term)
		{
			PropertyInfo p = map.Find(path[i]);
			if (p == null)
				throw new ArgumentException(map.Type.Name + " has no property " + path[i] + ".");
			if (map.Collections.Contains(p))
			{
				if (term == null)
					throw new ArgumentException("A collection cannot be selected: " + string.Join(".", path));
				Component coll = (Component)p.GetValue(Activator.CreateInstance(map.Type), null);
				ClassMap child = ClassMap.Of(coll.ItemClass);
				string a = "t" + ++m_iAlias;
				List<string> inner = new List<string>();
				IDOpNestCollection nest = term as IDOpNestCollection;
				string condition = nest != null ? Where(child, a, i + 1, nest.Collection, nest.Inner, inner) : Path(child, a, path, i + 1, inner, term);
				return "EXISTS (SELECT 1 FROM " + child.Table + " " + a + string.Concat(inner) + " WHERE " + a + "." + coll.BackRef + "="
					+ alias + "." + map.Keys[0].Name + " AND " + condition + ")";
			}
			string column = alias + "." + p.Name;
			if (i < path.Length - 1)
			{
				ClassMap target = ClassMap.Of(Component.ClassOf(p.PropertyType));
				if (i + 1 < path.Length - 1 || path[i + 1] != target.RefKey.Name)
					return Path(target, Join(map, alias, p, target, joins), path, i + 1, joins, term);
			}
			return term == null ? column : term is IDOpNestCollection ? null : Compare(column, (IDOperativeByCommonID)term);
		}

		/// <summary>
		/// The alias of the table referenced by alias.p, joined once.
		/// </summary>
		private string Join(ClassMap map, string alias, PropertyInfo p, ClassMap target, List<string> joins)
		{
			string a;
			if (!m_Joins.TryGetValue(alias + "." + p.Name, out a))
			{
				m_Joins[alias + "." + p.Name] = a = "t" + ++m_iAlias;
				joins.Add(" LEFT JOIN " + target.Table + " " + a + " ON " + a + "." + target.RefKey.Name + "=" + alias + "." + p.Name
					+ (typeof(ComponentCode).IsAssignableFrom(target.Type) ? " AND " + a + ".Kind=" + Value(ComponentCode.KindOf(map.Type, p.Name)) : ""));
			}
			return a;
		}

		private string Compare(string column, IDOperativeByCommonID term)
		{
			switch (term.Operator)
			{
				case ComparisonOperator.IsNull:
					return column + " IS NULL";
				case ComparisonOperator.GreaterThanOrEqualTo:
				case ComparisonOperator.GreaterThanEquals:
					return column + " >= " + Value(term.Value);
				case ComparisonOperator.Like:
					return column + " LIKE " + Value(term.Value);
				case ComparisonOperator.Contains:
					return column + " LIKE " + Value("%" + term.Value + "%");
				default:
					return column + " = " + Value(term.Value);
			}
		}

		private string Value(object value)
		{
			m_Values.Add(value);
			return "@p" + (m_Values.Count - 1);
		}
		#endregion
	}
}
