<%@ Control Language="C#" Inherits="ParcelApplet.CreateParcelImperviousArea" %>
<w:Grid id="gdParcelImperviousArea" Title="Impervious areas" Bind="Parcel.ParcelImperviousAreas" KeyBind="ParcelImperviousAreaKey" runat="server">
	<w:GridColumn id="gcImperviousAreaKey" Bind="ParcelImperviousAreaKey" Visible="false" runat="server"/>
	<w:GridColumn id="gcEfeectiveDate" Bind="EffectiveDate" HeaderText="Effective date" runat="server"/>
	<w:GridColumn id="gcValue" Bind="ImperviousAreaValue" HeaderText="Impervious area" runat="server"/>
</w:Grid>
