<%@ Control Language="C#" %>
<w:GroupArea id="gaContact" Title="Contact" runat="server">
	<w:EditBox id="ebFirstName" Label="First name" Bind="Contact.Identity.FirstName" runat="server"/>
	<w:EditBox id="ebLastName" Label="Last name" Bind="Contact.Identity.LastName" runat="server"/>
	<w:EditBox id="ebCity" Label="City" Bind="Contact.City" runat="server"/>
	<w:EditBox id="ebState" Label="State" Bind="Contact.State" runat="server"/>
	<w:EditBox id="ebZip" Label="Zip" Bind="Contact.Zip" runat="server"/>
	<w:EditBox id="ebDayPhone" Label="Day phone" Bind="Contact.DayPhone" runat="server"/>
	<w:EditBox id="ebEveningPhone" Label="Evening phone" Bind="Contact.EveningPhone" runat="server"/>
	<w:EditBox id="ebEmail" Label="Email" Bind="Contact.Email" runat="server"/>
</w:GroupArea>
<w:NavigationBar id="NavigationBar1" ShowClose="true" runat="server"/>
