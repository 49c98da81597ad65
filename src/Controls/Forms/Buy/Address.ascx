<%@ Control language="c#" Codebehind="Address.ascx.cs" AutoEventWireup="false" Inherits="DranoLix.Controls.Forms.Buy.Address" %>
First name <asp:TextBox id="FirstName" runat="server" /><br>
Last name <asp:TextBox id="LastName" runat="server" /><br>
Address <asp:TextBox id="AddressLine" runat="server" /><br>
City <asp:TextBox id="City" runat="server" /><br>
Region <asp:TextBox id="Region" runat="server" /><br>
Postal code <asp:TextBox id="PostalCode" runat="server" /><br>
Country <asp:DropDownList id="Country" runat="server">
<asp:ListItem Value="US">United States</asp:ListItem><asp:ListItem Value="CA">Canada</asp:ListItem><asp:ListItem Value="GB">United Kingdom</asp:ListItem>
</asp:DropDownList><br>
