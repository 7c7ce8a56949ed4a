<%@ Control Language="C#" %>
<w:SearchGridLayout id="SearchGridLayout1" runat="server">
	<w:EditBox id="ebEmployeeID" Label="Employee ID" Bind="Employee.EmployeeID" runat="server"/>
	<w:EditBox id="ebLastName" Label="Last name" Bind="Employee.LastName" runat="server"/>
	<w:EditBox id="ebFirstName" Label="First name" Bind="Employee.FirstName" runat="server"/>
	<w:Button id="btnSearch" Text="Search" Rule="PerformSearch" runat="server"/>
	<w:Grid id="EmployeeList" Title="Employees" KeyBind="Employee.EmployeeID" KeyType="String" SelectRule="SelectRule" runat="server">
		<w:GridColumn id="gcEmployeeID" Bind="Employee.EmployeeID" HeaderText="Employee ID" runat="server"/>
		<w:GridColumn id="gcLastName" Bind="Employee.LastName" HeaderText="Last name" runat="server"/>
		<w:GridColumn id="gcFirstName" Bind="Employee.FirstName" HeaderText="First name" runat="server"/>
	</w:Grid>
	<w:Button id="btnCancel" Text="Cancel" Rule="CancelRule" runat="server"/>
</w:SearchGridLayout>
