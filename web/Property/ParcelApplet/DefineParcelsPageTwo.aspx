<%@ Page Language="C#" Inherits="Welririx.Property.DefineParcelsPageTwo" %>
<html>
<head><title>Parcels</title></head>
<body>
<form runat="server">
	<w:GroupArea id="gaBasic" Title="New parcel" runat="server">
		<w:EditBox id="ebParcelID" Label="Parcel ID" Bind="Parcel.ParcelID" runat="server"/>
		<w:EditBox id="ebParcelName" Label="Name" Bind="Parcel.ParcelName" runat="server"/>
		<w:EditBox id="ebParcelType" Label="Type" Bind="Parcel.ParcelType.Code" runat="server"/>
		<w:EditBox id="ebParcelStatus" Label="Status" Bind="Parcel.ParcelStatus.Code" runat="server"/>
		<w:EditBox id="ebArea" Label="Area" Bind="Parcel.Area.Code" runat="server"/>
		<w:EditBox id="ebCounty" Label="County" Bind="Parcel.County.Code" runat="server"/>
	</w:GroupArea>
	<w:GroupArea id="gaLegal" Title="Legal" runat="server">
		<w:EditBox id="ebSection" Label="Section" Bind="Parcel.Section" runat="server"/>
		<w:EditBox id="ebLot" Label="Lot" Bind="Parcel.Lot" runat="server"/>
		<w:EditBox id="ebBlock" Label="Block" Bind="Parcel.Block" runat="server"/>
		<w:EditBox id="ebTownship" Label="Township" Bind="Parcel.Township" runat="server"/>
		<w:EditBox id="ebRange" Label="Range" Bind="Parcel.Range" runat="server"/>
		<w:EditBox id="ebMapNumber" Label="Map number" Bind="Parcel.MapNumber" runat="server"/>
		<w:EditBox id="ebAtlasPage" Label="Atlas page" Bind="Parcel.AtlasPage" runat="server"/>
		<w:EditBox id="ebSubDivision" Label="Subdivision" Bind="Parcel.SubDivision" runat="server"/>
		<w:EditBox id="ebSubDivisionCode" Label="Subdivision code" Bind="Parcel.SubDivisionCode.Code" runat="server"/>
	</w:GroupArea>
	<w:NavigationBar id="NavigationBar1" runat="server">
		<w:Button id="btnPrevious" Text="Previous" Rule="PreviousPage" runat="server"/>
		<w:Button id="btnFinish" Text="Finish" Rule="DefaultFinishRule" runat="server"/>
	</w:NavigationBar>
</form>
</body>
</html>
