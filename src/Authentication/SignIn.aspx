<%@ Page language="c#" Codebehind="SignIn.aspx.cs" AutoEventWireup="false" Inherits="DranoLix.Authentication.SignIn" %>
<%@ Register TagPrefix="DranoLix" TagName="SignIn" Src="../Controls/Forms/SignIn.ascx" %>
<html><body><form runat="server">
<asp:Label id="DefaultError" runat="server" Text="The logon name or password is not correct." />
<DranoLix:SignIn id="SignIn1" runat="server" />
</form></body></html>
