<%@ Control Language="C#" Inherits="ParcelApplet.ParcelAddressLinks" %>
<w:Grid id="gridAddressLinks" Title="Addresses" Bind="Parcel.AddressParcelLinks" KeyBind="Address.AddressKey" AllowAdd="true" AllowDelete="true" AddRule="AddressPopupRule" DeleteRule="DeleteAddressLinkRule" runat="server">
	<w:GridColumn id="gcAddress" Bind="Address.StringRepresentation" HeaderText="Address" ReadOnly="true" runat="server"/>
</w:Grid>
