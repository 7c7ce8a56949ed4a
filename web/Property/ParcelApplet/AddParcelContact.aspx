<%@ Page Language="C#" Inherits="Welririx.Property.AddParcelContactWebPage" %>
<html>
<head><title>Parcel contact</title></head>
<body>
<form runat="server">
	<w:EditBox id="ebContactName" Label="Contact (last name)" Bind="ParcelContactLink.ContactKey.Identity.LastName" Lookup="ContactPopupRule" runat="server"/>
	<w:CheckBox id="cbIsPrimaryOwner" Text="Primary owner" Bind="ParcelContactLink.IsPrimaryOwner" runat="server"/>
	<w:EditBox id="ebPercentOwned" Label="Percent owned" Bind="ParcelContactLink.OwnPercent" runat="server"/>
	<w:EditBox id="ebOwnFromDate" Label="Owned from" Bind="ParcelContactLink.OwnFromDate" runat="server"/>
	<w:EditBox id="ebOwnToDate" Label="Owned to" Bind="ParcelContactLink.OwnToDate" runat="server"/>
	<w:EditBox id="Editbox1" Label="Capacity" Bind="ParcelContactLink.ContactCapacity.Code" runat="server"/>
	<w:NavigationBar id="NavigationBar1" runat="server">
		<w:Button id="btnSave" Text="Save" Rule="SaveParcelContactLink" runat="server"/>
		<w:Button id="btnClose" Text="Close" Rule="CloseRule" runat="server"/>
	</w:NavigationBar>
</form>
</body>
</html>
