/*
 * Groups the fixed names and codes shared by the parcel applets; every property returns a literal,
 * so any instance, including the default one, gives the same values.
 */
namespace Welririx.Property
{
	/// <summary>
	/// Summary description for ParcelAppletInfo.
	/// </summary>
	public struct ParcelAppletInfo
	{
		/// <summary>
		/// The detail applet registers the parcel component under this bind name; the search applet
		/// pairs Moniker_Parcel with its own name.
		/// </summary>
		public string Bind_Parcel               {get{return "Parcel";}}
		public string Moniker_Parcel            {get{return "Welririx.Property.Parcel";}}
		public string Moniker_AddressParcelLink {get{return "Welririx.Property.AddressParcelLink";}}

		public string CreateParcelRuleName      {get{return"CreateParcelInfo";}}
		public int LookupParcelAccessCode       {get {return 1533;}}
		public int CreateParcelAccessCode       {get {return 1534;}}
		public int OpenParcelAccessCode         {get {return 1535;}}
		public int UpdateParcelAccessCode       {get {return 1536;}}
		public int ExpireParcelAccessCode       {get {return 1537;}}
		public int CircularLinkErrorCode        {get {return 999;}}
		public string CircularLinkErrorDesc     {get {return "Your selection creates a circular reference.";}}
		public long Error_ParcelID_already_in_database{get{return 998;}}
	}
}
