<%@ Control Language="C#" %>
<w:DropDownBox id="LanduseAction" Label="Action" Items="None,Add,Replace,Delete" Rule="ChangeActionRule" runat="server"/>
<w:GroupArea id="LanduseAddUpdate" Title="Add or replace with" runat="server">
	<w:EditBox id="ebAddLandUseType" Label="Land use" Bind="ParcelLanduse.LandUseType.Code" runat="server"/>
</w:GroupArea>
<w:GroupArea id="LanduseSearch" Title="Replace or delete where" runat="server">
	<w:EditBox id="ebSearchLandUseType" Label="Land use" Bind="SearchParcelLanduse.LandUseType.Code" runat="server"/>
</w:GroupArea>
