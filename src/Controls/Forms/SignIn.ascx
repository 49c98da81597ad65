<%@ Control language="c#" Codebehind="SignIn.ascx.cs" AutoEventWireup="false" Inherits="DranoLix.Controls.Forms.SignIn" %>
Logon name <asp:TextBox id="LogonName" runat="server" /><br>
Password <asp:TextBox id="Password" runat="server" TextMode="Password" /><br>
<asp:Button id="Submit" runat="server" Text="Sign in" />
<asp:Button id="Cancel" runat="server" Text="Cancel" CommandName="Cancel" />
