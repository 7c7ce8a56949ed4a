using Welririx.Core.Business;

namespace Welririx.Property
{
	/// <summary>
	/// Makes one parcel the child of another.
	/// </summary>
	public class ParcelHierarchy : Component, IParcelHierarchy
	{
		[Key]
		public int ParcelHierarchyKey { get; set; }
		public IParcel ParentParcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
		public IParcel ChildParcel { get { return Ref<IParcel>(); } set { SetRef(value); } }
	}
}
