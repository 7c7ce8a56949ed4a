<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<html>
<head><title>Create Parcel</title></head>
<body>
<form runat="server">
	<p><w:Label id="LabelSuccessMessage" runat="server"/></p>
	<w:Button id="btnAddSimilar" Text="Add similar" Rule="Rule_AddSimilar" runat="server"/>
	<w:Button id="btnClose" Text="Close" Rule="CloseRule" runat="server"/>
</form>
</body>
</html>
