using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Property
{
	public class Address : Component, IAddress
	{
		#region Fields
		private static readonly string[] m_SEARCHFIELDS = { "StreetNumber", "StreetNumberHigh", "StreetDirection", "StreetName", "StreetType", "City", "State", "Zip" };
		private static readonly string[] m_STREETFIELDS = { "StreetDirection", "StreetName", "StreetType" };
		#endregion

		#region Columns
		[Key]
		public int AddressKey { get; set; }
		public string StreetNumber { get; set; }
		public string StreetNumberHigh { get; set; }
		public string StreetDirection { get; set; }
		public string StreetName { get; set; }
		public string StreetType { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string Zip { get; set; }
		#endregion

		/// <summary>
		/// For example "12 N Main St, Springfield, IL 62701".
		/// </summary>
		public string StringRepresentation
		{
			get { return AddressStreetName.Join(StreetNumber, StreetDirection, StreetName, StreetType) + ", " + City + ", " + AddressStreetName.Join(State, Zip); }
		}

		#region Methods
		/// <summary>
		/// Adds to where one nested group, met by one address, of a condition on bindPath + "." + field
		/// for each filled field (Like, where "?" matches one character, or Equal), and to select, when
		/// given, the address key. orWhere and keysOnly are not used.
		/// </summary>
		public Result GetSearchParams(string module, string bindPath, DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection orWhere, bool like, bool keysOnly)
		{
			DBOperativeCollection group = new DBOperativeCollection();
			foreach (string field in m_SEARCHFIELDS)
			{
				object value = GetProperty(field);
				if (!IsEmptyValue(value))
					group.Add(new IDOperativeByCommonID(module, bindPath + "." + field, like ? ComparisonOperator.Like : ComparisonOperator.Equal, like ? ((string)value).Replace("?", "_") : value));
			}
			if (group.Count > 0)
				where.Add(new IDOpNestCollection(group, Concatinator.And, Concatinator.None));
			if (select != null)
				select.Add(new IDOperativeByCommonID(module, bindPath + ".AddressKey"));
			return Result.Success;
		}

		/// <summary>
		/// The street name fields as binds prefix + field, each with its value as criterion.
		/// </summary>
		public Result GetStnameBulkUpdateCriteria(ICollection<string> binds, IDictionary<string, string> criteria, string prefix)
		{
			foreach (string field in m_STREETFIELDS)
			{
				binds.Add(prefix + field);
				criteria[prefix + field] = (string)GetProperty(field);
			}
			return Result.Success;
		}
		#endregion
	}
}
