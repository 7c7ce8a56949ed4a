<%@ Control Language="C#" %>
<w:Grid id="gridParcelParents" Title="Parents" Bind="Parcel.ParcelParents" KeyBind="ParcelHierarchyKey" AllowAdd="true" AllowUpdate="true" AllowDelete="true" AddRule="FromGridRule" UpdateRule="FromGridRule" DeleteRule="FromGridRule" runat="server">
	<w:GridColumn id="gc_k_ParentHierarchyKey" Bind="ParcelHierarchyKey" Visible="false" runat="server"/>
	<w:GridColumn id="gc_b_ParentParcelID" Bind="ParentParcel.ParcelID" HeaderText="Parent parcel" runat="server"/>
</w:Grid>
<w:Grid id="gridParcelChildren" Title="Children" Bind="Parcel.ParcelChildren" KeyBind="ParcelHierarchyKey" AllowAdd="true" AllowUpdate="true" AllowDelete="true" AddRule="FromGridRule" UpdateRule="FromGridRule" DeleteRule="FromGridRule" runat="server">
	<w:GridColumn id="gc_k_ChildHierarchyKey" Bind="ParcelHierarchyKey" Visible="false" runat="server"/>
	<w:GridColumn id="gc_b_ChildParcelID" Bind="ChildParcel.ParcelID" HeaderText="Child parcel" runat="server"/>
</w:Grid>
