<%@ Control Language="C#" %>
<asp:PlaceHolder id="uccCriteria" runat="server"/>
<w:Button id="btnSearch" Text="Search" Rule="Search" runat="server"/>
<w:Grid id="gridParcels" Title="Parcels found" SelectRule="Select" runat="server">
	<w:GridColumn id="gcParcelID" Bind="Parcel.ParcelID" HeaderText="Parcel ID" runat="server"/>
	<w:GridColumn id="gcVersion" Bind="Parcel.Version" HeaderText="Version" runat="server"/>
	<w:GridColumn id="gcParcelName" Bind="Parcel.ParcelName" HeaderText="Name" runat="server"/>
</w:Grid>
<w:NavigationBar id="nav" ShowClose="true" runat="server"/>
