<%@ Control Language="C#" %>
<w:DropDownBox id="AddressAction" Label="Action" Items="None,Add,Replace,Delete" Rule="ChangeActionRule" runat="server"/>
<w:GroupArea id="AddressAddUpdate" Title="Add or replace with" runat="server">
	<w:EditBox id="txtAddAddress" Label="Address" Lookup="OnClickPopupAddress" runat="server"/>
</w:GroupArea>
<w:GroupArea id="AddressSearch" Title="Replace or delete where" runat="server">
	<w:EditBox id="txtReplaceAddress" Label="Street" Lookup="OnClickPopupAddress" runat="server"/>
</w:GroupArea>
