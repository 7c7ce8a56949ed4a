using System;

namespace Welririx.Core.Business
{
	/// <summary>
	/// A value of the code table: a kind (ParcelType, District, …), a code and its description.
	/// A component that refers to a code stores the code; the kind is given by the referring
	/// property (see KindOf).
	/// </summary>
	public class ComponentCode : Component, IComponentCode
	{
		#region Columns
		[Key]
		public string Kind { get; set; }

		[Key]
		public string Code { get; set; }

		public string Description { get; set; }
		#endregion

		#region Methods
		/// <summary>
		/// The kind of the codes a property holds: its name, except that a property named Type
		/// takes the name of its class without "Parcel" (ParcelNotice.Type holds NoticeType).
		/// </summary>
		internal static string KindOf(Type owner, string property)
		{
			return property == "Type" ? owner.Name.Replace("Parcel", "") + "Type" : property;
		}
		#endregion
	}
}
