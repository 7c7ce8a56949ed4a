/*
 * A lien filed against a parcel: filing details, amount, grantee and grantor, and the resolution
 * with who resolved it and when. Resolving out of billing is not supported and returns an error
 * result.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Property
{
	/// <summary>
	/// A lien filed against a parcel, and its resolution.
	/// </summary>
	public class ParcelLien : Component, IParcelLien
	{
		/// <summary>
		/// Result code returned by ResolveLienOutOfBilling.
		/// </summary>
		private const long m_NOBILLING = 6003;

		#region Columns
		[Key]
		public int LienKey { get; set; }
		public IParcel Parcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
		public string FilingNumber { get; set; }
		public IComponentCode FilingStatus { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public IComponentCode FilingType { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public string FiledLocation { get; set; }
		/// <summary>
		/// Employee references, resolved through Ref like the code fields.
		/// </summary>
		public Employee FiledBy { get { return Ref<Employee>(); } set { SetRef(value); } }
		public DateTime FiledDateTime { get; set; }
		public decimal Amount { get; set; }
		public string Grantee { get; set; }
		public string Grantor { get; set; }
		/// <summary>
		/// Resolution, ResolvedBy and ResolvedDateTime together record how the lien ended.
		/// </summary>
		public IComponentCode Resolution { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public Employee ResolvedBy { get { return Ref<Employee>(); } set { SetRef(value); } }
		public DateTime ResolvedDateTime { get; set; }
		public DateTime UpdatedDateTime { get; set; }
		public string HoldNumber { get; set; }
		public string ServiceAuthorizedBy { get; set; }
		public string Comments { get; set; }
		#endregion

		/// <summary>
		/// Resolving a lien out of billing needs the Billing module, which this site lacks.
		/// </summary>
		public Result ResolveLienOutOfBilling()
		{
			// Error severity, so callers see the failure; nothing is saved here.
			return new Result(this, m_NOBILLING, ResultSeverity.Error, "Billing is not available.");
		}
	}
}
