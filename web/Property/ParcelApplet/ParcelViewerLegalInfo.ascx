<%@ Control Language="C#" %>
<w:GroupArea id="gaLegal" Title="Legal description (edited on the Info tab)" runat="server">
	<w:EditBox id="ebLegalSection" Label="Section" Bind="Parcel.Section" Enabled="false" runat="server"/>
	<w:EditBox id="ebLegalTownship" Label="Township" Bind="Parcel.Township" Enabled="false" runat="server"/>
	<w:EditBox id="ebLegalRange" Label="Range" Bind="Parcel.Range" Enabled="false" runat="server"/>
	<w:EditBox id="ebLegalLot" Label="Lot" Bind="Parcel.Lot" Enabled="false" runat="server"/>
	<w:EditBox id="ebLegalBlock" Label="Block" Bind="Parcel.Block" Enabled="false" runat="server"/>
	<w:EditBox id="ebLegalSubDivision" Label="Subdivision" Bind="Parcel.SubDivision" Enabled="false" runat="server"/>
	<w:EditBox id="ebLegalSubdivisionCode" Label="Subdivision code" Bind="Parcel.SubDivisionCode.Code" Enabled="false" runat="server"/>
	<w:EditBox id="ebLegalMapNumber" Label="Map number" Bind="Parcel.MapNumber" Enabled="false" runat="server"/>
	<w:EditBox id="ebLegalAtlasPage" Label="Atlas page" Bind="Parcel.AtlasPage" Enabled="false" runat="server"/>
</w:GroupArea>
