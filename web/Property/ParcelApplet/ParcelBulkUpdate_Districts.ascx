<%@ Control Language="C#" %>
<w:DropDownBox id="DistrictAction" Label="Action" Items="None,Add,Replace,Delete" Rule="ChangeActionRule" runat="server"/>
<w:GroupArea id="DistrictAddUpdate" Title="Add or replace with" runat="server">
	<w:EditBox id="ebAddDistrict" Label="District" Bind="ParcelDistrict.District.Code" runat="server"/>
</w:GroupArea>
<w:GroupArea id="DistrictSearch" Title="Replace or delete where" runat="server">
	<w:EditBox id="ebSearchDistrict" Label="District" Bind="SearchParcelDistrict.District.Code" runat="server"/>
</w:GroupArea>
