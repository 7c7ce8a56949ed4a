using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Property
{
	/// <summary>
	/// A contact's ownership (or other capacity) of a parcel over a period.
	/// </summary>
	public class ParcelContactLink : Component, IParcelContactLink
	{
		#region Columns
		[Key]
		public int LinkKey { get; set; }
		public IParcel ParcelKey { get { return Ref<IParcel>(); } set { SetRef(value); } }
		public IContact ContactKey { get { return Ref<IContact>(); } set { SetRef(value); } }
		public bool IsPrimaryOwner { get; set; }
		public DateTime OwnFromDate { get; set; }
		public DateTime OwnToDate { get; set; }
		public double OwnPercent { get; set; }
		public IContactCapacityCode ContactCapacity { get { return Ref<IContactCapacityCode>(); } set { SetRef(value); } }
		#endregion

		object IParcelContactLink.LinkKey
		{
			get { return LinkKey; }
		}

		/// <summary>
		/// The contact key and the from-date, which tell links apart before they have a LinkKey.
		/// </summary>
		public string CompositeKey
		{
			get { return ContactKey.ContactKey + "/" + OwnFromDate.ToString("yyyy-MM-dd"); }
		}

		/// <summary>
		/// Without a LinkKey, loads the link of the parcel and contact.
		/// </summary>
		public override Result LoadByKey()
		{
			if (LinkKey != 0)
				return base.LoadByKey();
			return LoadWhere("ParcelKey=@p0 AND ContactKey=@p1", ParcelKey.ParcelKey, ContactKey.ContactKey);
		}
	}
}
