<%@ Page Language="C#" Inherits="Welririx.Property.ParcelViewerPage" %>
<html>
<head><title>Parcel</title></head>
<body>
<form runat="server">
	<w:NavigationBar id="NavigationBar1" ShowPrevious="true" ShowNext="true" ShowClose="true" runat="server">
		<w:Button id="btnSave" Text="Save" Rule="UpdateParcelRule" runat="server"/>
		<w:Button id="cmdCreateNewVersion" Text="Versions:" runat="server"/>
	</w:NavigationBar>
	<w:EditBox id="ebParcelID" Label="Parcel ID" Bind="Parcel.ParcelID" Required="true" runat="server"/>
	<w:EditBox id="ebVersion" Label="Version" Bind="Parcel.Version" Enabled="false" runat="server"/>
	<w:EditBox id="ebExpireDate" Label="Expires" Bind="Parcel.ExpireDate" runat="server"/>
	<w:CheckBox id="CheckBox1" Text="Current version" Bind="Parcel.IsCurrent" runat="server"/>
	<w:TabPane id="tpnParcelInfo" Rule="SwapTabPaneRule" runat="server">
		<w:TabPage id="tpgParcelCreateInfo" Title="Info" runat="server"/>
		<w:TabPage id="tpgParcelLegal" Title="Legal" runat="server"/>
		<w:TabPage id="tpgAddress" Title="Addresses" runat="server"/>
		<w:TabPage id="tpgContacts" Title="Contacts" runat="server"/>
		<w:TabPage id="tpgParcelDistricts" Title="Districts" runat="server"/>
		<w:TabPage id="tpgParcelEasements" Title="Easements" runat="server"/>
		<w:TabPage id="tpgParcelLandUses" Title="Land uses" runat="server"/>
		<w:TabPage id="tpgParcelNotices" Title="Notices" runat="server"/>
		<w:TabPage id="tpgParcelZoning" Title="Zoning" runat="server"/>
		<w:TabPage id="tpgHierarchy" Title="Hierarchy" runat="server"/>
		<w:TabPage id="tpgParcelLien" Title="Liens" runat="server"/>
		<w:TabPage id="tpgImperviousArea" Title="Impervious areas" runat="server"/>
		<w:TabPage id="tpgParcelLog" Title="Log" runat="server"/>
		<w:TabPage id="tpgParcelAttachments" Title="Attachments" runat="server"/>
	</w:TabPane>
	<w:MapDrawer id="MapDrawer1" runat="server"/>
</form>
</body>
</html>
