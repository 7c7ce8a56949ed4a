<%@ Control Language="C#" %>
<w:DropDownBox id="EasementsAction" Label="Action" Items="None,Add,Replace,Delete" Rule="ChangeActionRule" runat="server"/>
<w:GroupArea id="EasementsAddUpdate" Title="Add or replace with" runat="server">
	<w:EditBox id="ebAddEasementType" Label="Easement type" Bind="ParcelEasements.Type.Code" runat="server"/>
	<w:EditBox id="ebAddEasementDescription" Label="Description" Bind="ParcelEasements.Description" runat="server"/>
</w:GroupArea>
<w:GroupArea id="EasementsSearch" Title="Replace or delete where" runat="server">
	<w:EditBox id="ebSearchEasementType" Label="Easement type" Bind="SearchParcelEasements.Type.Code" runat="server"/>
</w:GroupArea>
