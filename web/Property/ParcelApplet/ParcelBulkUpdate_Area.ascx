<%@ Control Language="C#" %>
<w:DropDownBox id="ImperviousAction" Label="Action" Items="None,Add,Replace,Delete" Rule="ChangeActionRule" runat="server"/>
<w:GroupArea id="ImperviousAddUpdate" Title="Add or replace with" runat="server">
	<w:EditBox id="ebAddEffectiveDate" Label="Effective date" Bind="ParcelImpervious.EffectiveDate" runat="server"/>
	<w:EditBox id="ebAddImperviousAreaValue" Label="Impervious area" Bind="ParcelImpervious.ImperviousAreaValue" runat="server"/>
</w:GroupArea>
<w:GroupArea id="ImperviousSearch" Title="Replace or delete where" runat="server">
	<w:EditBox id="ebSearchEffectiveDate" Label="Effective date" Bind="SearchParcelImpervious.EffectiveDate" runat="server"/>
	<w:EditBox id="ebSearchImperviousAreaValue" Label="Impervious area" Bind="SearchParcelImpervious.ImperviousAreaValue" runat="server"/>
</w:GroupArea>
