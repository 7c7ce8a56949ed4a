<%@ Control Language="C#" Inherits="Welririx.Property.ParcelLookupUSControl" %>
<w:GroupArea id="gaParcel" Title="Parcel" runat="server">
	<w:EditBox id="ebParcelID" Label="Parcel ID" Bind="Parcel.ParcelID" runat="server"/>
	<w:EditBox id="ebParcelName" Label="Name" Bind="Parcel.ParcelName" runat="server"/>
	<w:EditBox id="ebParcelType" Label="Type" Bind="Parcel.ParcelType.Code" runat="server"/>
	<w:EditBox id="ebParcelStatus" Label="Status" Bind="Parcel.ParcelStatus.Code" runat="server"/>
	<w:EditBox id="ebArea" Label="Area" Bind="Parcel.Area.Code" runat="server"/>
	<w:EditBox id="ebSubdivision" Label="Subdivision" Bind="Parcel.SubDivisionCode.Code" runat="server"/>
	<w:EditBox id="ebDistrict" Label="District" Bind="Parcel.ParcelDistricts.District.Code" runat="server"/>
	<w:EditBox id="ebSection" Label="Section" Bind="Parcel.Section" runat="server"/>
	<w:EditBox id="ebCounty" Label="County" Bind="Parcel.County.Code" runat="server"/>
	<w:EditBox id="ebLot" Label="Lot" Bind="Parcel.Lot" runat="server"/>
	<w:EditBox id="ebBlock" Label="Block" Bind="Parcel.Block" runat="server"/>
	<w:CheckBox id="cbExpired" Text="Include expired parcels" runat="server"/>
</w:GroupArea>
<w:GroupArea id="gaAddress" Title="Address" runat="server">
	<w:EditBox id="SearchEdit_ebStNum" Label="Street number" Bind="Address.StreetNumber" runat="server"/>
	<w:EditBox id="SearchEdit_ebStNumHigh" Label="to" Bind="Address.StreetNumberHigh" runat="server"/>
	<w:EditBox id="ebStDir" Label="Direction" Bind="Address.StreetDirection" runat="server"/>
	<w:EditBox id="ebStName" Label="Street name" Bind="Address.StreetName" runat="server"/>
	<w:EditBox id="ebCity" Label="City" Bind="Address.City" runat="server"/>
	<w:EditBox id="ebZip" Label="Zip" Bind="Address.Zip" runat="server"/>
</w:GroupArea>
<w:Button id="button1" Text="Search" Rule="PerformSearch" runat="server"/>
<w:TabPane id="gridParcelTabPane" runat="server">
	<w:TabPage id="List" Title="List" runat="server">
		<w:Grid id="gridParcel" KeyBind="Parcel.ParcelKey" Selectable="true" ZoomApplet="Welririx.Property.ParcelViewerApplet" runat="server">
			<w:GridColumn id="gcParcelID" Bind="Parcel.ParcelID" HeaderText="Parcel ID" runat="server"/>
			<w:GridColumn id="gcVersion" Bind="Parcel.Version" HeaderText="Version" runat="server"/>
			<w:GridColumn id="gcParcelName" Bind="Parcel.ParcelName" HeaderText="Name" runat="server"/>
			<w:GridColumn id="gcParcelType" Bind="Parcel.ParcelType.Code" HeaderText="Type" runat="server"/>
			<w:GridColumn id="gcParcelStatus" Bind="Parcel.ParcelStatus.Code" HeaderText="Status" runat="server"/>
			<w:GridColumn id="gcExpireDate" Bind="Parcel.ExpireDate" HeaderText="Expires" runat="server"/>
		</w:Grid>
	</w:TabPage>
	<w:TabPage id="Map" Title="Map" runat="server">
		<w:MapDrawer id="MapDrawer1" runat="server"/>
	</w:TabPage>
</w:TabPane>
<w:NavigationBar id="NavigationBar1" runat="server">
	<w:Button id="btnUpdate" Text="Update" Rule="UpdateParcel" runat="server"/>
	<w:Button id="btnAddressLink" Text="Address link" Rule="AddressParcelLink" runat="server"/>
	<w:Button id="btnConsolidate" Text="Consolidate" Rule="ConsolidateParcels" runat="server"/>
</w:NavigationBar>
