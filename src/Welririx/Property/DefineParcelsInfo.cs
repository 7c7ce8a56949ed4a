/*
 * Value struct grouping the settings for defining parcels; copies share the referenced dictionary
 * and parcel.
 */
namespace Welririx.Property {
    public struct DefineParcelsInfo {
        public string option;
        public System.Collections.Generic.IDictionary<string, bool> @checked;
        public IParcel parcel;
        public string prefix;
        public int suffixFrom;
        public int suffixTo;
        public int width;
        public string fill;
    }
}
