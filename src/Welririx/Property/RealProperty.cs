using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// A real estate property, made of parcels (see Property_Parcel).
	/// </summary>
	public class RealProperty : Component
	{
		[Key]
		public int PropertyKey { get; set; }
		public string PropertyID { get; set; }
		public string PropertyName { get; set; }
		public IComponentCode PropertyType { get { return Ref<IComponentCode>(); } set { SetRef(value); } }
	}
}
