<%@ Control Language="C#" %>
<w:SearchGridLayout id="SearchGridLayout1" runat="server">
	<w:EditBox id="ebStNum" Label="Street number" Bind="Address.StreetNumber" runat="server"/>
	<w:EditBox id="ebStDir" Label="Direction" Bind="Address.StreetDirection" runat="server"/>
	<w:EditBox id="ebStName" Label="Street name" Bind="Address.StreetName" runat="server"/>
	<w:EditBox id="ebStType" Label="Type" Bind="Address.StreetType" runat="server"/>
	<w:EditBox id="ebCity" Label="City" Bind="Address.City" runat="server"/>
	<w:EditBox id="ebState" Label="State" Bind="Address.State" runat="server"/>
	<w:EditBox id="ebZip" Label="Zip" Bind="Address.Zip" runat="server"/>
	<w:Button id="btnSearch" Text="Search" Rule="PerformSearch" runat="server"/>
	<w:Grid id="gridAddress" KeyBind="Address.AddressKey" Selectable="true" SingleSelect="true" runat="server">
		<w:GridColumn id="gcStNum" Bind="Address.StreetNumber" HeaderText="Number" runat="server"/>
		<w:GridColumn id="gcStDir" Bind="Address.StreetDirection" HeaderText="Direction" runat="server"/>
		<w:GridColumn id="gcStName" Bind="Address.StreetName" HeaderText="Street" runat="server"/>
		<w:GridColumn id="gcStType" Bind="Address.StreetType" HeaderText="Type" runat="server"/>
		<w:GridColumn id="gcCity" Bind="Address.City" HeaderText="City" runat="server"/>
		<w:GridColumn id="gcState" Bind="Address.State" HeaderText="State" runat="server"/>
		<w:GridColumn id="gcZip" Bind="Address.Zip" HeaderText="Zip" runat="server"/>
	</w:Grid>
	<w:Button id="btnSelect" Text="Select" Rule="SelectRule" runat="server"/>
	<w:Button id="btnCancel" Text="Cancel" Rule="CancelRule" runat="server"/>
</w:SearchGridLayout>
