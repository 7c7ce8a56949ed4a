<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<html>
<head><title>Parcels</title></head>
<body>
<form runat="server">
	<w:AppletHost id="view" runat="server"/>
</form>
</body>
</html>
