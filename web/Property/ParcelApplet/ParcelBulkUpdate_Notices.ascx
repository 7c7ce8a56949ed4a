<%@ Control Language="C#" %>
<w:DropDownBox id="NoticesAction" Label="Action" Items="None,Add,Replace,Delete" Rule="ChangeActionRule" runat="server"/>
<w:GroupArea id="NoticesAddUpdate" Title="Add or replace with" runat="server">
	<w:EditBox id="ebAddNoticeType" Label="Notice type" Bind="ParcelNotices.Type.Code" runat="server"/>
	<w:EditBox id="ebAddNoticeComments" Label="Comments" Bind="ParcelNotices.Comments" runat="server"/>
</w:GroupArea>
<w:GroupArea id="NoticesSearch" Title="Replace or delete where" runat="server">
	<w:EditBox id="ebSearchNoticeType" Label="Notice type" Bind="SearchParcelNotices.Type.Code" runat="server"/>
</w:GroupArea>
