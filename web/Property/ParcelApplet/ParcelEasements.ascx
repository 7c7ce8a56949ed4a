<%@ Control Language="C#" %>
<w:Grid id="gridParcelEasements" Title="Easements" Bind="Parcel.ParcelEasements" KeyBind="ParcelEasementKey" AllowAdd="true" AllowUpdate="true" AllowDelete="true" AddRule="FromGridRule" UpdateRule="FromGridRule" DeleteRule="FromGridRule" runat="server">
	<w:GridColumn id="gc_b_Type" Bind="Type.Code" HeaderText="Type" runat="server"/>
	<w:GridColumn id="gc_b_Description" Bind="Description" HeaderText="Description" runat="server"/>
</w:Grid>
