<%@ Page Language="C#" Inherits="Welririx.Property.ConsolidateParcel" %>
<html>
<head><title>Parcels</title></head>
<body>
<form runat="server">
	<w:Grid id="leftGrid" KeyBind="ParcelKey" Selectable="true" runat="server">
		<w:GridColumn id="gcParentID" Bind="ParcelID" HeaderText="Parcel ID" runat="server"/>
		<w:GridColumn id="gcParentVersion" Bind="Version" HeaderText="Version" runat="server"/>
		<w:GridColumn id="gcParentName" Bind="ParcelName" HeaderText="Name" runat="server"/>
	</w:Grid>
	<w:Button id="btnAddLeft" Text="Add" Rule="AddLeft" runat="server"/>
	<w:Grid id="rightGrid" KeyBind="ParcelID" KeyType="String" Selectable="true" runat="server">
		<w:GridColumn id="gcChildID" Bind="ParcelID" HeaderText="Parcel ID" runat="server"/>
		<w:GridColumn id="gcChildName" Bind="ParcelName" HeaderText="Name" runat="server"/>
		<w:GridColumn id="gcChildType" Bind="ParcelType.Code" HeaderText="Type" runat="server"/>
		<w:GridColumn id="gcChildLot" Bind="Lot" HeaderText="Lot" runat="server"/>
	</w:Grid>
	<w:Button id="btnAddRight" Text="Add" Rule="AddRight" runat="server"/>
	<w:DropDownBox id="ddAction" Label="Parents on link" Items=",Expire,Version" runat="server"/>
	<w:NavigationBar id="NavigationBar1" ShowClose="true" runat="server">
		<w:Button id="btnLink" Text="Link" Rule="Link" runat="server"/>
		<w:Button id="btnCreateChildren" Text="Create children" Rule="CreateChildren" runat="server"/>
	</w:NavigationBar>
</form>
</body>
</html>
