<%@ Control Language="C#" %>
<w:Grid id="gridParcelZones" Title="Zoning" Bind="Parcel.ParcelZones" KeyBind="ParcelZoneKey" AllowAdd="true" AllowUpdate="true" AllowDelete="true" AddRule="FromGridRule" UpdateRule="FromGridRule" DeleteRule="FromGridRule" runat="server">
	<w:GridColumn id="gc_k_Zoning" Bind="Zoning.Code" Visible="false" runat="server"/>
	<w:GridColumn id="gc_b_Zoning" Bind="Zoning.Code" HeaderText="Zoning" runat="server"/>
</w:Grid>
