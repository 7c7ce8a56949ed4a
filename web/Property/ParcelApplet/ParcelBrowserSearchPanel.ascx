<%@ Control Language="C#" Inherits="Welririx.Property.ParcelBrowserSearchPanel" %>
<w:GroupArea id="gaParcel" Title="Parcel" runat="server">
	<w:EditBox id="ebParcelID" Label="Parcel ID" Bind="Parcel1.ParcelID" runat="server"/>
	<w:EditBox id="ebParcelName" Label="Name" Bind="Parcel1.ParcelName" runat="server"/>
	<w:EditBox id="ebParcelType" Label="Type" Bind="Parcel1.ParcelType.Code" runat="server"/>
	<w:EditBox id="ebParcelStatus" Label="Status" Bind="Parcel1.ParcelStatus.Code" runat="server"/>
	<w:EditBox id="ebArea" Label="Area" Bind="Parcel1.Area.Code" runat="server"/>
	<w:EditBox id="ebCounty" Label="County" Bind="Parcel1.County.Code" runat="server"/>
	<w:EditBox id="ebDistrict" Label="District" runat="server"/>
	<w:EditBox id="ebSubdivision" Label="Subdivision" Bind="Parcel1.SubDivisionCode.Code" runat="server"/>
	<w:EditBox id="ebSection" Label="Section" Bind="Parcel1.Section" runat="server"/>
	<w:EditBox id="ebLot" Label="Lot" Bind="Parcel1.Lot" runat="server"/>
	<w:EditBox id="ebBlock" Label="Block" Bind="Parcel1.Block" runat="server"/>
	<w:CheckBox id="cbExpired" Text="Include expired parcels" runat="server"/>
</w:GroupArea>
<w:GroupArea id="gaProperty" Title="Property" runat="server">
	<w:EditBox id="ebPropertyID" Label="Property ID" runat="server"/>
	<w:EditBox id="ebPropertyName" Label="Name" runat="server"/>
	<w:EditBox id="ebPropertyType" Label="Type" runat="server"/>
</w:GroupArea>
<w:GroupArea id="gaAddress" Title="Address" runat="server">
	<w:EditBox id="ebStNum" Label="Number" Bind="Address.StreetNumber" runat="server"/>
	<w:EditBox id="ebStName" Label="Street name" Bind="Address.StreetName" runat="server"/>
	<w:EditBox id="ebCity" Label="City" Bind="Address.City" runat="server"/>
	<w:EditBox id="ebZip" Label="Postcode" Bind="Address.Zip" runat="server"/>
</w:GroupArea>
