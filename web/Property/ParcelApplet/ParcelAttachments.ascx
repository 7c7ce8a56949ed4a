<%@ Control Language="C#" Inherits="ParcelApplet.ParcelAttachments" %>
<w:AttachmentsCtl id="AttachmentsCtl1" Title="Attachments" Bind="Parcel.ParcelAttachments" KeyBind="ParcelAttachmentKey" runat="server"/>
