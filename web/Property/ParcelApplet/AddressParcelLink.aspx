<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<html>
<head><title>Parcels</title></head>
<body>
<form runat="server">
	<w:Grid id="leftGrid" Selectable="true" runat="server">
		<w:GridColumn id="gcAddress" Bind="StringRepresentation" HeaderText="Address" runat="server"/>
	</w:Grid>
	<w:Button id="btnAddLeft" Text="Add" Rule="AddLeft" runat="server"/>
	<w:Grid id="rightGrid" KeyBind="ParcelKey" Selectable="true" runat="server">
		<w:GridColumn id="gcParcelID" Bind="ParcelID" HeaderText="Parcel ID" runat="server"/>
		<w:GridColumn id="gcVersion" Bind="Version" HeaderText="Version" runat="server"/>
		<w:GridColumn id="gcParcelName" Bind="ParcelName" HeaderText="Name" runat="server"/>
	</w:Grid>
	<w:Button id="btnAddRight" Text="Add" Rule="AddRight" runat="server"/>
	<w:NavigationBar id="NavigationBar1" ShowClose="true" runat="server">
		<w:Button id="btnLink" Text="Link" Rule="Link" runat="server"/>
	</w:NavigationBar>
</form>
</body>
</html>
