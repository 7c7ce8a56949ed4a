<%@ Control Language="C#" Inherits="Welririx.Property.DefineParcels_Single" %>
<p>One new parcel: its ID and values are given on the next page.</p>
