<%@ Page language="c#" Codebehind="Confirmation.aspx.cs" AutoEventWireup="false" Inherits="DranoLix.Buy.Confirmation" ValidateRequest="false" %>
<html><body><form runat="server">
Thank you. Your order number is <asp:Label id="OrderNumber" runat="server" />.
</form></body></html>
