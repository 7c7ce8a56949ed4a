using System.Runtime.CompilerServices;

// The tests call the internal helpers of the parcel screens and components.
[assembly: InternalsVisibleTo("Welririx.Tests")]
