/*
 * Address contract used by the property code: loading by AddressKey, search and street-name
 * bulk-update parameters, and a display text.
 */
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Property
{
	public interface IAddress : IComponent
	{
		int AddressKey { get; set; }
		Result LoadByKey();
		Result GetSearchParams(string module, string bindPath, DBOperativeCollection select, DBOperativeCollection where, DBOperativeCollection orWhere, bool like, bool keysOnly);
		Result GetStnameBulkUpdateCriteria(ICollection<string> binds, IDictionary<string, string> criteria, string prefix);
		/// <summary>
		/// Shown as the address text in the left grid of the address-parcel link screen.
		/// </summary>
		string StringRepresentation { get; }
	}
}
