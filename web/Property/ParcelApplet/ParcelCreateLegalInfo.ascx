<%@ Control Language="C#" %>
<w:GroupArea id="gaLegalDescription" Title="Legal description" runat="server">
	Section <w:Label id="lblSection" Bind="Parcel.Section" runat="server"/>,
	township <w:Label id="lblTownship" Bind="Parcel.Township" runat="server"/>,
	range <w:Label id="lblRange" Bind="Parcel.Range" runat="server"/>;
	lot <w:Label id="lblLot" Bind="Parcel.Lot" runat="server"/>,
	block <w:Label id="lblBlock" Bind="Parcel.Block" runat="server"/>
	of <w:Label id="lblSubDivision" Bind="Parcel.SubDivision" runat="server"/>
	(<w:Label id="lblSubdivisionCode" Bind="Parcel.SubDivisionCode.Code" runat="server"/>);
	map <w:Label id="lblMapNumber" Bind="Parcel.MapNumber" runat="server"/>,
	atlas page <w:Label id="lblAtlasPage" Bind="Parcel.AtlasPage" runat="server"/>.
</w:GroupArea>
