<%@ Control Language="C#" Inherits="Welririx.Property.ParcelBrowserDetailPanel" %>
<w:GroupArea id="gaParcel" Title="Parcel" runat="server">
	<w:EditBox id="ebParcelName" Label="Name" Bind="Parcel.ParcelName" runat="server"/>
	<w:EditBox id="ebParcelType" Label="Type" Bind="Parcel.ParcelType.Code" runat="server"/>
	<w:EditBox id="ebParcelStatus" Label="Status" Bind="Parcel.ParcelStatus.Code" runat="server"/>
	<w:EditBox id="ebArea" Label="Area" Bind="Parcel.Area.Code" runat="server"/>
	<w:EditBox id="ebSubdivisionCode" Label="Subdivision code" Bind="Parcel.SubDivisionCode.Code" runat="server"/>
	<w:EditBox id="ebSection" Label="Section" Bind="Parcel.Section" runat="server"/>
	<w:EditBox id="ebCounty" Label="County" Bind="Parcel.County.Code" runat="server"/>
	<w:EditBox id="ebLot" Label="Lot" Bind="Parcel.Lot" runat="server"/>
	<w:EditBox id="ebBlock" Label="Block" Bind="Parcel.Block" runat="server"/>
	<w:EditBox id="ebTownship" Label="Township" Bind="Parcel.Township" runat="server"/>
	<w:EditBox id="ebMapNumber" Label="Map number" Bind="Parcel.MapNumber" runat="server"/>
	<w:EditBox id="ebRange" Label="Range" Bind="Parcel.Range" runat="server"/>
	<w:EditBox id="ebAtlasPage" Label="Atlas page" Bind="Parcel.AtlasPage" runat="server"/>
	<w:EditBox id="ebLotSize" Label="Lot size" Bind="Parcel.LotSize" runat="server"/>
	<w:EditBox id="ebLotUnitOfMeasure" Label="Unit of measure" Bind="Parcel.LotUnitOfMeasure" runat="server"/>
	<w:EditBox id="ebLotShape" Label="Lot shape" Bind="Parcel.LotShape" runat="server"/>
	<w:EditBox id="ebLotDepth" Label="Lot depth" Bind="Parcel.LotDepth" runat="server"/>
	<w:EditBox id="ebLotFrontage" Label="Lot frontage" Bind="Parcel.LotFrontage" runat="server"/>
	<w:EditBox id="ebPlanMedia" Label="Plan media" Bind="Parcel.PlanMedia" runat="server"/>
	<w:EditBox id="ebLandPriceType" Label="Land price type" Bind="Parcel.LandPriceType" runat="server"/>
	<w:EditBox id="ebCommonElement" Label="Common element" Bind="Parcel.CommonElement" runat="server"/>
	<w:EditBox id="ebSubDivision" Label="Subdivision" Bind="Parcel.SubDivision" runat="server"/>
	<w:EditBox id="ebPropertyNotes" Label="Notes" Bind="Parcel.PropertyNotes" runat="server"/>
</w:GroupArea>
<w:Button id="btnOpen" Text="Open" Rule="OpenInfoViewer" runat="server"/>
<w:Grid id="gridParcelContactLinks" Title="Contacts" Bind="Parcel.ParcelContactLinks" KeyBind="ContactKey.ContactKey" ZoomRule="OnContactZoom" runat="server">
	<w:GridColumn id="gcLastName" Bind="ContactKey.Identity.LastName" HeaderText="Last name" runat="server"/>
	<w:GridColumn id="gcFirstName" Bind="ContactKey.Identity.FirstName" HeaderText="First name" runat="server"/>
	<w:GridColumn id="gcCapacity" Bind="ContactCapacity.Code" HeaderText="Capacity" runat="server"/>
	<w:GridColumn id="gcPrimaryOwner" Bind="IsPrimaryOwner" HeaderText="Primary owner" runat="server"/>
	<w:GridColumn id="gcOwnFromDate" Bind="OwnFromDate" HeaderText="Owner from" runat="server"/>
</w:Grid>
