<%@ Page Language="C#" Inherits="Welririx.Property.DefineParcelsPageOne" %>
<html>
<head><title>Parcels</title></head>
<body>
<form runat="server">
	<w:DropDownBox id="ddAdd" Label="Add" Items="Single,Multiple" Rule="ChangeAddOption" runat="server"/>
	<asp:PlaceHolder id="uccAdd" runat="server"/>
	<w:GroupArea id="gaBasedOn" Title="Based on parcel" runat="server">
		<w:EditBox id="ebParcel" Label="Parcel ID" Bind="BasedOnParcel.ParcelID" Lookup="ShowParcelPopup" runat="server"/>
		<w:CheckBox id="basic" Text="Basic information" runat="server"/>
		<w:CheckBox id="legal" Text="Legal information" runat="server"/>
		<w:CheckBox id="detail" Text="Detail" runat="server"/>
	</w:GroupArea>
	<w:GroupArea id="gaParents" Title="Copy from the parents on link" runat="server">
		<w:CheckBox id="addresses" Text="Addresses" runat="server"/>
		<w:CheckBox id="contacts" Text="Contacts" runat="server"/>
		<w:CheckBox id="districts" Text="Districts" runat="server"/>
		<w:CheckBox id="easements" Text="Easements" runat="server"/>
		<w:CheckBox id="landuse" Text="Land uses" runat="server"/>
		<w:CheckBox id="liens" Text="Liens" runat="server"/>
		<w:CheckBox id="notices" Text="Notices" runat="server"/>
		<w:CheckBox id="zoning" Text="Zones" runat="server"/>
		<w:CheckBox id="area" Text="Impervious areas" runat="server"/>
		<w:CheckBox id="attachments" Text="Attachments" runat="server"/>
		<w:CheckBox id="detailFromParent" Text="Detail" runat="server"/>
	</w:GroupArea>
	<w:NavigationBar id="NavigationBar1" runat="server">
		<w:Button id="btnNext" Text="Next" Rule="NextPage" runat="server"/>
	</w:NavigationBar>
</form>
</body>
</html>
