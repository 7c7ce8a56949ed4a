<%@ Control Language="C#" %>
<!-- #include file="ParcelLegal.inc" -->
