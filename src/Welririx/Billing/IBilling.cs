using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.Billing
{
	/// <summary>
	/// Billing is a licensed module that is not part of this site: no class implements these, so
	/// the parcel code that needs them stays behind its licence check.
	/// </summary>
	public interface IDelinquencyHistoryCollection
	{
		Result Load(DBOperativeCollection criteria);
	}

	public interface ILineItemPendingStatesCollection
	{
		Result GetPendingLineItemsForParcelLien(int lienKey, bool b, ref DataSetPager pager);
	}
}
