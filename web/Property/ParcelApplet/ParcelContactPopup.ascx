<%@ Control Language="C#" Inherits="Welririx.Property.ParcelContactPopup" %>
<w:SearchGridLayout id="SearchGridLayout1" runat="server">
	<w:EditBox id="lastName" Label="Last name" Bind="Contact.Identity.LastName" runat="server"/>
	<w:EditBox id="firstName" Label="First name" Bind="Contact.Identity.FirstName" runat="server"/>
	<w:EditBox id="city" Label="City" Bind="Contact.City" runat="server"/>
	<w:EditBox id="state" Label="State" Bind="Contact.State" runat="server"/>
	<w:EditBox id="zip" Label="Zip" Bind="Contact.Zip" runat="server"/>
	<w:EditBox id="dayPhone" Label="Day phone" Bind="Contact.DayPhone" runat="server"/>
	<w:EditBox id="eveningPhone" Label="Evening phone" Bind="Contact.EveningPhone" runat="server"/>
	<w:EditBox id="email" Label="Email" Bind="Contact.Email" runat="server"/>
	<w:Button id="btnSearch" Text="Search" Rule="PerformSearch" runat="server"/>
	<w:Grid id="ContactList" KeyBind="Contact.ContactKey" KeyType="String" Selectable="true" SingleSelect="true" runat="server">
		<w:GridColumn id="gcLastName" Bind="Contact.Identity.LastName" HeaderText="Last name" runat="server"/>
		<w:GridColumn id="gcFirstName" Bind="Contact.Identity.FirstName" HeaderText="First name" runat="server"/>
		<w:GridColumn id="gcCity" Bind="Contact.City" HeaderText="City" runat="server"/>
		<w:GridColumn id="gcDayPhone" Bind="Contact.DayPhone" HeaderText="Day phone" runat="server"/>
		<w:GridColumn id="gcEmail" Bind="Contact.Email" HeaderText="Email" runat="server"/>
	</w:Grid>
	<w:Button id="btnSelect" Text="Select" Rule="SelectRule" runat="server"/>
	<w:Button id="btnCancel" Text="Cancel" Rule="CancelRule" runat="server"/>
</w:SearchGridLayout>
