using System.Linq;
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// The street name part of an address, to show it on its own; it has no table.
	/// </summary>
	public class AddressStreetName : Component
	{
		public string StreetDirection { get; set; }
		public string StreetName { get; set; }
		public string StreetType { get; set; }

		/// <summary>
		/// For example "N Main St".
		/// </summary>
		public override string ToString()
		{
			return Join(StreetDirection, StreetName, StreetType);
		}

		/// <summary>
		/// The filled parts, separated by spaces.
		/// </summary>
		internal static string Join(params object[] parts)
		{
			return string.Join(" ", parts.Where(part => !IsEmptyValue(part)));
		}
	}
}
