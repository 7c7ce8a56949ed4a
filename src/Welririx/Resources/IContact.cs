/*
 * Exposes a contact's settable key, its Identity for reading only, and LoadByKey returning a
 * Result.
 */
using Welririx.Core;

namespace Welririx.Resources
{
	public interface IContact
	{
		int ContactKey { get; set; }
		Identity Identity { get; }
		Result LoadByKey();
	}
}
