<%@ Control Language="C#" %>
<w:Grid id="gridParcelLandUses" Title="Land uses" Bind="Parcel.ParcelLandUses" KeyBind="ParcelLandUseKey" AllowAdd="true" AllowUpdate="true" AllowDelete="true" AddRule="FromGridRule" UpdateRule="FromGridRule" DeleteRule="FromGridRule" runat="server">
	<w:GridColumn id="gc_k_LandUseType" Bind="LandUseType.Code" Visible="false" runat="server"/>
	<w:GridColumn id="gc_b_LandUseType" Bind="LandUseType.Code" HeaderText="Land use" runat="server"/>
</w:Grid>
