<%@ Control Language="C#" Inherits="Welririx.Property.ParcelViewerTabLiens" %>
<w:Grid id="grdParcelLien" Title="Liens" Bind="Parcel.ParcelLiens" KeyBind="LienKey" AllowAdd="true" AllowUpdate="true" AllowDelete="true" AddRule="FromGridRule" UpdateRule="ParcelLienEditRule" DeleteRule="DeleteParcelLienRule" ZoomApplet="Welririx.Property.ParcelLienInfoViewerApplet" runat="server">
	<w:GridColumn id="alvtKeyCol" Bind="LienKey" Visible="false" runat="server"/>
	<w:GridColumn id="alvtFilingNum" Bind="FilingNumber" HeaderText="Filing no." runat="server"/>
	<w:GridColumn id="alvtFilingType" Bind="FilingType.Code" HeaderText="Type" runat="server"/>
	<w:GridColumn id="alvtFilingStatus" Bind="FilingStatus.Code" HeaderText="Status" runat="server"/>
	<w:GridColumn id="alvtFiledLocation" Bind="FiledLocation" HeaderText="Filed at" runat="server"/>
	<w:GridColumn id="alvtFiledBy" Bind="FiledBy.EmployeeID" HeaderText="Filed by" runat="server"/>
	<w:GridColumn id="alvtFiledDTTM" Bind="FiledDateTime" HeaderText="Filed on" runat="server"/>
	<w:GridColumn id="alvtAmount" Bind="Amount" HeaderText="Amount" runat="server"/>
	<w:GridColumn id="alvtGrantee" Bind="Grantee" HeaderText="Grantee" runat="server"/>
	<w:GridColumn id="alvtGrantor" Bind="Grantor" HeaderText="Grantor" runat="server"/>
	<w:GridColumn id="alvtResolution" Bind="Resolution.Code" HeaderText="Resolution" runat="server"/>
	<w:GridColumn id="alvtResolvedBy" Bind="ResolvedBy.EmployeeID" HeaderText="Resolved by" runat="server"/>
	<w:GridColumn id="alvtResolvedDTTM" Bind="ResolvedDateTime" HeaderText="Resolved on" runat="server"/>
	<w:GridColumn id="alvtUpdatedDTTM" Bind="UpdatedDateTime" HeaderText="Updated on" runat="server"/>
	<w:GridColumn id="alvtHoldNum" Bind="HoldNumber" HeaderText="Hold no." runat="server"/>
	<w:GridColumn id="alvtServiceAuth" Bind="ServiceAuthorizedBy" HeaderText="Service authorized by" runat="server"/>
	<w:GridColumn id="alvtComments" Bind="Comments" HeaderText="Comments" runat="server"/>
</w:Grid>
