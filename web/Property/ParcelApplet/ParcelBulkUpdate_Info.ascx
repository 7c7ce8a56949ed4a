<%@ Control Language="C#" Inherits="Welririx.Property.ParcelBulkUpdate_Info" %>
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
<w:EditBox id="ebLotUnitOfMeasure" Label="Lot unit" Bind="Parcel.LotUnitOfMeasure" runat="server"/>
<w:EditBox id="ebLotShape" Label="Lot shape" Bind="Parcel.LotShape" runat="server"/>
<w:EditBox id="ebLotDepth" Label="Lot depth" Bind="Parcel.LotDepth" runat="server"/>
<w:EditBox id="ebLotFrontage" Label="Lot frontage" Bind="Parcel.LotFrontage" runat="server"/>
<w:EditBox id="ebPlanMedia" Label="Plan media" Bind="Parcel.PlanMedia" runat="server"/>
<w:EditBox id="ebLandPriceType" Label="Land price type" Bind="Parcel.LandPriceType" runat="server"/>
<w:EditBox id="ebCommonElement" Label="Common element" Bind="Parcel.CommonElement" runat="server"/>
<w:EditBox id="ebSubDivision" Label="Subdivision" Bind="Parcel.SubDivision" runat="server"/>
<w:EditBox id="ebPropertyNotes" Label="Notes" Bind="Parcel.PropertyNotes" runat="server"/>
