<%@ Control Language="C#" %>
<w:Grid id="gridParcelDistricts" Title="Districts" Bind="Parcel.ParcelDistricts" KeyBind="ParcelDistrictKey" AllowAdd="true" AllowUpdate="true" AllowDelete="true" AddRule="FromGridRule" UpdateRule="FromGridRule" DeleteRule="FromGridRule" runat="server">
	<w:GridColumn id="gc_k_District" Bind="District.Code" Visible="false" runat="server"/>
	<w:GridColumn id="gc_b_District" Bind="District.Code" HeaderText="District" runat="server"/>
</w:Grid>
