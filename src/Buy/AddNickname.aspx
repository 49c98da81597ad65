<%@ Page language="c#" Codebehind="AddNickname.aspx.cs" AutoEventWireup="false" Inherits="DranoLix.Buy.AddNickname" %>
<html><body><form runat="server">
Nickname <asp:TextBox id="Nickname" runat="server" />
<asp:Button id="AddButton" runat="server" Text="Add" />
<asp:Label id="ErrorMessage" runat="server" Text="That nickname is already in your address book." />
</form></body></html>
