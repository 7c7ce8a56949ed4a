<%@ Control Language="C#" %>
<w:Grid id="gridParcelNotices" Title="Notices" Bind="Parcel.ParcelNotices" KeyBind="ParcelNoticeKey" AllowAdd="true" AllowUpdate="true" AllowDelete="true" AddRule="FromGridRule" UpdateRule="FromGridRule" DeleteRule="FromGridRule" runat="server">
	<w:GridColumn id="gc_b_Type" Bind="Type.Code" HeaderText="Type" runat="server"/>
	<w:GridColumn id="gc_b_Comments" Bind="Comments" HeaderText="Comments" runat="server"/>
</w:Grid>
