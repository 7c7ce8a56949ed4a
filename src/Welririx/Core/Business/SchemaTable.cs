/*
 * Copies the given column names once into a list that SchemaTable hands out as Columns;
 * ContainsCommonId then answers whether a name is in it.
 */
using System.Collections.Generic;

namespace Welririx.Core.Business
{
	/// <summary>
	/// The columns of a component's table.
	/// </summary>
	public class SchemaTable
	{
		private readonly SchemaColumnCollection m_Columns;

		public SchemaTable(IEnumerable<string> columns)
		{
			m_Columns = new SchemaColumnCollection(columns);
		}

		public SchemaColumnCollection Columns
		{
			get { return m_Columns; }
		}
	}

	public class SchemaColumnCollection : List<string>
	{
		public SchemaColumnCollection(IEnumerable<string> columns) : base(columns)
		{
		}

		/// <summary>
		/// Compares with ordinal, case-sensitive string equality, so a name that differs only in
		/// case answers false.
		/// </summary>
		public bool ContainsCommonId(string id)
		{
			return Contains(id);
		}
	}
}
