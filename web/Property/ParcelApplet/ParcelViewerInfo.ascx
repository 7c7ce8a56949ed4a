<%@ Control Language="C#" Inherits="ParcelApplet.ParcelViewerInfo" %>
<!-- #include file="ParcelFields.inc" -->
