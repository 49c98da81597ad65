<%@ Page language="c#" Codebehind="CheckCookie.aspx.cs" AutoEventWireup="false" Inherits="DranoLix.Authentication.CheckCookie" %>
<html><body><form runat="server">

</form></body></html>
