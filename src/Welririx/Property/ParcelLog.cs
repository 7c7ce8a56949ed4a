using System;
using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// An entry of the parcel's log; it points at the parcel through ParcelKey.
	/// </summary>
	public class ParcelLog : Component, IParcelLog
	{
		[Key]
		public int ParcelLogKey { get; set; }
		public IParcel ParcelKey { get { return Ref<IParcel>(); } set { SetRef(value); } }
		public IComponentCode Type { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
		public DateTime LogDate { get; set; }
		public string Comments { get; set; }
	}
}
