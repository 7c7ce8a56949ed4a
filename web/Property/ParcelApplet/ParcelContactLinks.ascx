<%@ Control Language="C#" %>
<w:Grid id="gridParcelContactLinks" Title="Contacts" Bind="Parcel.ParcelContactLinks" AllowAdd="true" AllowUpdate="true" AddRule="AddParcelContactRule" UpdateRule="UpdateParcelContactRule" runat="server">
	<w:GridColumn id="gLinkKey" Bind="CompositeKey" Visible="false" runat="server"/>
	<w:GridColumn id="gName" Bind="ContactKey.Identity.LastName" HeaderText="Last name" ReadOnly="true" Lookup="ContactPopupRule" runat="server"/>
	<w:GridColumn id="gFirstName" Bind="ContactKey.Identity.FirstName" HeaderText="First name" ReadOnly="true" runat="server"/>
	<w:GridColumn id="gc_b_gContactKey" Bind="ContactKey.ContactKey" HeaderText="Contact" ReadOnly="true" runat="server"/>
	<w:GridColumn id="gc_b_IsPrimaryOwner" Bind="IsPrimaryOwner" HeaderText="Primary owner" runat="server"/>
	<w:GridColumn id="gc_b_FromDate" Bind="OwnFromDate" HeaderText="From" runat="server"/>
	<w:GridColumn id="gc_b_ToDate" Bind="OwnToDate" HeaderText="To" runat="server"/>
	<w:GridColumn id="gc_b_OwnPercent" Bind="OwnPercent" HeaderText="Percent" runat="server"/>
	<w:GridColumn id="gContactCapacity" Bind="ContactCapacity.Code" HeaderText="Capacity" runat="server"/>
</w:Grid>
