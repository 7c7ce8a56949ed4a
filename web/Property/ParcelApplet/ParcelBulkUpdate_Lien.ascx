<%@ Control Language="C#" %>
<w:DropDownBox id="LienAction" Label="Action" Items="None,Add,Replace,Delete" Rule="ChangeActionRule" runat="server"/>
<w:GroupArea id="LienAddUpdate" Title="Add or replace with" runat="server">
	<w:EditBox id="ebAddFilingNumber" Label="Filing number" Bind="ParcelLien.FilingNumber" runat="server"/>
	<w:EditBox id="ebAddFilingType" Label="Filing type" Bind="ParcelLien.FilingType.Code" runat="server"/>
	<w:EditBox id="ebAddFilingStatus" Label="Filing status" Bind="ParcelLien.FilingStatus.Code" runat="server"/>
	<w:EditBox id="ebAddFiledDateTime" Label="Filed on" Bind="ParcelLien.FiledDateTime" runat="server"/>
	<w:EditBox id="ebAddAmount" Label="Amount" Bind="ParcelLien.Amount" runat="server"/>
	<w:EditBox id="ebAddGrantee" Label="Grantee" Bind="ParcelLien.Grantee" runat="server"/>
	<w:EditBox id="ebAddGrantor" Label="Grantor" Bind="ParcelLien.Grantor" runat="server"/>
	<w:EditBox id="ebAddLienComments" Label="Comments" Bind="ParcelLien.Comments" runat="server"/>
</w:GroupArea>
<w:GroupArea id="LienSearch" Title="Replace or delete where" runat="server">
	<w:EditBox id="ebSearchFilingNumber" Label="Filing number" Bind="SearchParcelLien.FilingNumber" runat="server"/>
	<w:EditBox id="ebSearchFilingType" Label="Filing type" Bind="SearchParcelLien.FilingType.Code" runat="server"/>
	<w:EditBox id="ebSearchFilingStatus" Label="Filing status" Bind="SearchParcelLien.FilingStatus.Code" runat="server"/>
</w:GroupArea>
