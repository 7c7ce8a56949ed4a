<%@ Control Language="C#" Inherits="Welririx.Property.DefineParcels_Muliptle" %>
<w:GroupArea id="gaSeries" Title="Parcel IDs: prefix and numbered suffix" runat="server">
	<w:EditBox id="ebPrefix" Label="Prefix" runat="server"/>
	<w:EditBox id="ebSuffixFrom" Label="Suffix from" runat="server"/>
	<w:EditBox id="ebSuffixTo" Label="Suffix to" runat="server"/>
	<w:EditBox id="ebWidth" Label="Width" runat="server"/>
	<w:EditBox id="ebFill" Label="Fill" runat="server"/>
</w:GroupArea>
