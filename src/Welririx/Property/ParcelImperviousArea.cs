/*
 * A dated impervious area value of a parcel, with add, update and delete wrappers that each run
 * the base operation in a transaction.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// The impervious area of a parcel from a date on.
	/// </summary>
	public class ParcelImperviousArea : Component, IParcelImperviousArea
	{
		#region Columns
		[Key]
		public int ParcelImperviousAreaKey { get; set; }
		/// <summary>
		/// Settable here, though the interface exposes only its getter.
		/// </summary>
		public IParcel Parcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
		/// <summary>
		/// The value holds from this date on.
		/// </summary>
		public DateTime EffectiveDate { get; set; }
		public int ImperviousAreaValue { get; set; }
		#endregion

		#region Methods
		public Result AddParcelImperviousArea()
		{
			return InTransaction(Add);
		}

		public Result UpdateParcelImperviousArea()
		{
			return InTransaction(Update);
		}

		public Result DeleteParcelImperviousArea()
		{
			return InTransaction(Delete);
		}
		#endregion
	}
}
