using System.Collections.Generic;

namespace Welririx.Core.Data
{
	public enum ComparisonOperator
	{
		Equal,
		Equals,
		IsNull,
		GreaterThanOrEqualTo,
		GreaterThanEquals,
		Like,
		Contains
	}

	public enum Concatinator
	{
		None,
		And,
		Or
	}

	/// <summary>
	/// One term of a search: a selected column, a condition, or a nested group of them.
	/// </summary>
	public abstract class DBOperative
	{
	}

	/// <summary>
	/// A list of search terms; the terms of a where list are joined with And unless a nested group
	/// says otherwise.
	/// </summary>
	public class DBOperativeCollection : List<DBOperative>
	{
	}

	/// <summary>
	/// A column named by its property path from a component ("Parcel.ParcelType.Code") of a
	/// module, alone (a selected column) or compared with a value (a condition).
	/// </summary>
	public class IDOperativeByCommonID : DBOperative
	{
		public readonly string Module;
		public readonly string Path;
		public readonly ComparisonOperator Operator;
		public readonly object Value;
		public readonly bool HasCondition;

		public IDOperativeByCommonID(string module, string path)
		{
			Module = module;
			Path = path;
		}

		public IDOperativeByCommonID(string module, string path, ComparisonOperator op, object value) : this(module, path)
		{
			Operator = op;
			Value = value;
			HasCondition = true;
		}
	}

	/// <summary>
	/// A group of terms joined with the inner concatinator, joined to the terms before it with the
	/// outer one (None joins with And).
	/// </summary>
	public class IDOpNestCollection : DBOperative
	{
		public readonly DBOperativeCollection Collection;
		public readonly Concatinator Inner;
		public readonly Concatinator Outer;

		public IDOpNestCollection(DBOperativeCollection collection, Concatinator inner, Concatinator outer)
		{
			Collection = collection;
			Inner = inner;
			Outer = outer;
		}
	}
}
