<%@ Control Language="C#" %>
<w:AppletHost id="uccSearch" Slot="Search" runat="server"/>
<w:Button id="btnSearch" Text="Search" Rule="Search" runat="server"/>
<w:Button id="btnClose" Text="Close" Rule="CloseModalView" runat="server"/>
<w:Grid id="gridResults" Title="Parcels found" SelectRule="ShowDetail" runat="server"/>
<w:AppletHost id="uccDetail" Slot="Detail" runat="server"/>
