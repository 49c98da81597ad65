<%@ Page language="c#" Codebehind="SignOut.aspx.cs" AutoEventWireup="false" Inherits="DranoLix.Authentication.SignOut" %>
<html><body><form runat="server">
You are signed out.
</form></body></html>
