<%@ Page language="c#" Codebehind="RollEncryptionKey.aspx.cs" AutoEventWireup="false" Inherits="DranoLix.Admin.RollEncryptionKey" %>
<html><body><form runat="server">
<asp:Label id="rollText" runat="server" /><br>
<asp:Button id="rollKey" runat="server" Text="Roll key" />
<asp:DataGrid id="DataGrid1" runat="server" />
</form></body></html>
