<%@ Control Language="C#" %>
<w:Grid id="gridParcelLogs" Title="Log" Bind="Parcel.ParcelLogs" KeyBind="ParcelLogKey" AllowAdd="true" AllowUpdate="true" AllowDelete="true" AddRule="FromGridRule" UpdateRule="FromGridRule" DeleteRule="FromGridRule" runat="server">
	<w:GridColumn id="gc_b_Type" Bind="Type.Code" HeaderText="Type" runat="server"/>
	<w:GridColumn id="gc_b_LogDate" Bind="LogDate" HeaderText="Date" runat="server"/>
	<w:GridColumn id="gc_b_Comments" Bind="Comments" HeaderText="Comments" runat="server"/>
</w:Grid>
