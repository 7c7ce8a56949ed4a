<%@ Page Language="C#" Inherits="Welririx.Property.ParcelLienInfoViewer" %>
<html>
<head><title>Parcel lien</title></head>
<body>
<form id="Form2" runat="server">
	<w:NavigationBar id="nbLienInfoViewer" ShowPrevious="true" ShowNext="true" ShowClose="true" runat="server">
		<w:Button id="btnSave" Text="Save" Rule="OnClickSaveResolution" runat="server"/>
	</w:NavigationBar>
	<w:GroupArea id="gaGeneralInfo" Title="Lien" runat="server">
		<w:EditBox id="ebParcel" Label="Parcel" Bind="ParcelLien.Parcel.ParcelID" Enabled="false" runat="server"/>
		<w:EditBox id="ebFilingNo" Label="Filing no." Bind="ParcelLien.FilingNumber" Enabled="false" runat="server"/>
		<w:EditBox id="ebFilingType" Label="Filing type" Bind="ParcelLien.FilingType.Code" Enabled="false" runat="server"/>
		<w:EditBox id="ebFilingStatus" Label="Filing status" Bind="ParcelLien.FilingStatus.Code" Enabled="false" runat="server"/>
		<w:EditBox id="ebFilingLocation" Label="Filed at" Bind="ParcelLien.FiledLocation" Enabled="false" runat="server"/>
		<w:EditBox id="ebFiledBy" Label="Filed by" Bind="ParcelLien.FiledBy.EmployeeID" Enabled="false" runat="server"/>
		<w:EditBox id="ebFiledByFullName" Label="Name" Bind="ParcelLien.FiledBy.LastName" Enabled="false" runat="server"/>
		<w:EditBox id="ebFiledDate" Label="Filed on" Bind="ParcelLien.FiledDateTime" Enabled="false" runat="server"/>
		<w:EditBox id="ebLienAmount" Label="Amount" Bind="ParcelLien.Amount" Enabled="false" runat="server"/>
		<w:EditBox id="ebGrantee" Label="Grantee" Bind="ParcelLien.Grantee" Enabled="false" runat="server"/>
		<w:EditBox id="ebGrantor" Label="Grantor" Bind="ParcelLien.Grantor" Enabled="false" runat="server"/>
		<w:EditBox id="ebUpdatedOn" Label="Updated on" Bind="ParcelLien.UpdatedDateTime" Enabled="false" runat="server"/>
		<w:EditBox id="ebHoldNo" Label="Hold no." Bind="ParcelLien.HoldNumber" Enabled="false" runat="server"/>
		<w:EditBox id="ebServiceAuthBy" Label="Service authorized by" Bind="ParcelLien.ServiceAuthorizedBy" Enabled="false" runat="server"/>
	</w:GroupArea>
	<w:GroupArea id="gaResolution" Title="Resolution" runat="server">
		<w:EditBox id="ebResolution" Label="Resolution" Bind="ParcelLien.Resolution.Code" runat="server"/>
		<w:EditBox id="ebResolvedBy" Label="Resolved by" Bind="ParcelLien.ResolvedBy.EmployeeID" runat="server"/>
		<w:EditBox id="ebResolveDate" Label="Resolved on" Bind="ParcelLien.ResolvedDateTime" runat="server"/>
	</w:GroupArea>
	<w:GroupArea id="gaComments" Title="Comments" runat="server">
		<w:EditBox id="ebComments" Label="Comments" Bind="ParcelLien.Comments" Enabled="false" runat="server"/>
	</w:GroupArea>
</form>
</body>
</html>
