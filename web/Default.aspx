<%@ Page Language="C#" Inherits="Welririx.UI.Web.Controls.Page" %>
<html>
<head><title>Parcels</title></head>
<body>
<form runat="server">
	<h2>Parcels</h2>
	<ul>
		<w:AppletLink id="lookup" Moniker="Welririx.Property.ParcelLookupApplet" Text="Parcel Lookup" runat="server"/>
		<w:AppletLink id="browser" Moniker="Welririx.UI.Web.BrowserApplet" Arguments="Welririx.Property.ParcelBrowserSearchApplet,Welririx.Property.ParcelBrowserDetailApplet" Text="Parcel Browser" runat="server"/>
		<w:AppletLink id="create" Moniker="Welririx.Property.ParcelCreateInfoApplet" Arguments="CreateParcelInfo," Text="Create Parcel" runat="server"/>
	</ul>
</form>
</body>
</html>
