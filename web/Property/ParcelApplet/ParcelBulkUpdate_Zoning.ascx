<%@ Control Language="C#" %>
<w:DropDownBox id="ZoneAction" Label="Action" Items="None,Add,Replace,Delete" Rule="ChangeActionRule" runat="server"/>
<w:GroupArea id="ZoneAddUpdate" Title="Add or replace with" runat="server">
	<w:EditBox id="ebAddZoning" Label="Zoning" Bind="ParcelZone.Zoning.Code" runat="server"/>
</w:GroupArea>
<w:GroupArea id="ZoneSearch" Title="Replace or delete where" runat="server">
	<w:EditBox id="ebSearchZoning" Label="Zoning" Bind="SearchParcelZone.Zoning.Code" runat="server"/>
</w:GroupArea>
