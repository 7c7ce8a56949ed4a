<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<html>
<head><title>Create Parcel</title></head>
<body>
<form runat="server">
	<w:EditBox id="ebParcelID" Label="Parcel ID" Bind="Parcel.ParcelID" Required="true" runat="server"/>
	<w:TabPane id="tpnParcelInfo" Rule="SwapTabPaneRule" runat="server">
		<w:TabPage id="tpgParcelCreateInfo" Title="Parcel" runat="server"/>
		<w:TabPage id="tpgParcelLegal" Title="Legal" runat="server"/>
		<w:TabPage id="tpgAddress" Title="Addresses" runat="server"/>
		<w:TabPage id="tpgContacts" Title="Contacts" runat="server"/>
		<w:TabPage id="tpgParcelDistricts" Title="Districts" runat="server"/>
		<w:TabPage id="tpgParcelZoning" Title="Zoning" runat="server"/>
		<w:TabPage id="tpgParcelLandUses" Title="Land uses" runat="server"/>
		<w:TabPage id="tpgParcelEasements" Title="Easements" runat="server"/>
		<w:TabPage id="tpgParcelNotices" Title="Notices" runat="server"/>
		<w:TabPage id="tpgParcelLien" Title="Liens" runat="server"/>
		<w:TabPage id="tpgImperviousArea" Title="Impervious area" runat="server"/>
		<w:TabPage id="tpgHierarchy" Title="Hierarchy" runat="server"/>
		<w:TabPage id="tpgParcelLog" Title="Log" runat="server"/>
		<w:TabPage id="tpgParcelAttachments" Title="Attachments" runat="server"/>
	</w:TabPane>
	<w:NavigationBar id="NavigationBar1" runat="server">
		<w:Button id="btnSave" Text="Save" Rule="SaveParcelRule" runat="server"/>
		<w:Button id="btnClose" Text="Close" Rule="CloseRule" runat="server"/>
	</w:NavigationBar>
</form>
</body>
</html>
