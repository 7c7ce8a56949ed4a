using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Property
{
	public partial class ParcelCreateInfoApplet
	{
		/// <summary>
		/// A copied child link (the original parcel is its parent) gets the clone as its parent.
		/// </summary>
		private Result Parcels_RecordCloneHandler(IComponent original, IComponent record, IComponent clone)
		{
			((IParcelHierarchy)record).ParentParcel = (IParcel)clone;
			return Result.Success;
		}

		/// <summary>
		/// A copied parent link (the original parcel is its child) gets the clone as its child.
		/// </summary>
		private Result FacilityParcels_RecordCloneHandler(IComponent original, IComponent record, IComponent clone)
		{
			((IParcelHierarchy)record).ChildParcel = (IParcel)clone;
			return Result.Success;
		}
	}
}
