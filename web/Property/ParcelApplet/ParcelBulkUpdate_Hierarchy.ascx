<%@ Control Language="C#" %>
<w:DropDownBox id="HierarchyAction" Label="Parent action" Items="None,Add,Replace,Delete" Rule="ChangeActionRule" runat="server"/>
<w:GroupArea id="HierarchyAddUpdate" Title="Add or replace with parent" runat="server">
	<w:EditBox id="hierarchy_EditBox1" Label="Parent parcel" Bind="ParcelHierarchy.ParentParcel.ParcelID" runat="server"/>
	<w:Button id="btnParentAddUpdate" Text="..." Rule="ParcelPopup" Argument="ParentAddUpdate" runat="server"/>
</w:GroupArea>
<w:GroupArea id="HierarchySearch" Title="Replace or delete where parent" runat="server">
	<w:EditBox id="hierarchy_EditBox5" Label="Parent parcel" Bind="ParcelHierarchy_child.ParentParcel.ParcelID" runat="server"/>
	<w:Button id="btnParentSearch" Text="..." Rule="ParcelPopup" Argument="ParentSearch" runat="server"/>
</w:GroupArea>
<w:DropDownBox id="Hierarchy_childAction" Label="Child action" Items="None,Add,Replace,Delete" Rule="ChangeActionRule" runat="server"/>
<w:GroupArea id="Hierarchy_childAddUpdate" Title="Add or replace with child" runat="server">
	<w:EditBox id="Hierarchy_child__EditBox1" Label="Child parcel" Bind="ParcelHierarchy_child.ChildParcel.ParcelID" runat="server"/>
	<w:Button id="btnChildAddUpdate" Text="..." Rule="ParcelPopup" Argument="ChildAddUpdate" runat="server"/>
</w:GroupArea>
<w:GroupArea id="Hierarchy_childSearch" Title="Replace or delete where child" runat="server">
	<w:EditBox id="Hierarchy_child__EditBox5" Label="Child parcel" Bind="ParcelHierarchy.ChildParcel.ParcelID" runat="server"/>
	<w:Button id="btnChildSearch" Text="..." Rule="ParcelPopup" Argument="ChildSearch" runat="server"/>
</w:GroupArea>
