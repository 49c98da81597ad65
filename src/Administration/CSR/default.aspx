<%@ Page language="c#" Codebehind="default.aspx.cs" AutoEventWireup="false" Inherits="DranoLix.Administration.CSR._default" %>
<html><body><form runat="server">
Customer e-mail <asp:TextBox id="customerEmailAddress" runat="server" />
<asp:Button id="findCustomer" runat="server" Text="Find customer" /><br>
Order number <asp:TextBox id="customerOrderNumber" runat="server" />
<asp:Button id="findOrder" runat="server" Text="Find order" /><br>
<asp:Label id="errorMessages" runat="server" />
</form></body></html>
