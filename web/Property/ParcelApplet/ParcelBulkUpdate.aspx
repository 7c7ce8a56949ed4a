<%@ Page Language="C#" Inherits="Welririx.Property.ParcelBulkUpdate" %>
<html>
<head><title>Update Parcels</title></head>
<body>
<form runat="server">
	<w:TabPane id="tpnBulkUpdate" runat="server">
		<w:TabPage id="tpgInfo" Title="Info" runat="server"/>
		<w:TabPage id="tpgParcelDistricts" Title="Districts" runat="server"/>
		<w:TabPage id="tpgAddress" Title="Addresses" runat="server"/>
		<w:TabPage id="tpgParcelEasements" Title="Easements" runat="server"/>
		<w:TabPage id="tpgParcelLanduse" Title="Land uses" runat="server"/>
		<w:TabPage id="tpgParcelArea" Title="Impervious areas" runat="server"/>
		<w:TabPage id="tpgParcelLien" Title="Liens" runat="server"/>
		<w:TabPage id="tpgHierarchy" Title="Hierarchy" runat="server"/>
		<w:TabPage id="tpgParcelNotices" Title="Notices" runat="server"/>
		<w:TabPage id="tpgParcelZoning" Title="Zoning" runat="server"/>
	</w:TabPane>
	<w:NavigationBar id="NavigationBar1" ShowClose="true" runat="server">
		<w:Button id="btnUpdate" Text="Update" Rule="UpdateRule" runat="server"/>
	</w:NavigationBar>
</form>
</body>
</html>
