<%@ Control Language="C#" Inherits="Welririx.Property.ParcelBulkUpdate_Info" %>
<!-- #include file="ParcelFields.inc" -->
