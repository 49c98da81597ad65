<%@ Page language="c#" Codebehind="CustomerSearch.aspx.cs" AutoEventWireup="false" Inherits="DranoLix.Administration.CSR.CustomerSearch" %>
<html><body><form runat="server">
First name <asp:TextBox id="firstName" runat="server" />
Last name <asp:TextBox id="lastName" runat="server" />
E-mail <asp:TextBox id="emailAddress" runat="server" />
Phone <asp:TextBox id="phoneNumber" runat="server" />
Postal code <asp:TextBox id="zipCode" runat="server" />
<asp:Button id="Search" runat="server" Text="Search" />
<asp:Repeater id="Repeater1" runat="server"><HeaderTemplate><table></HeaderTemplate>
<ItemTemplate><tr><td><%# ((System.Data.DataRowView) Container.DataItem)["GeneralInfo.first_name"] %></td><td><%# ((System.Data.DataRowView) Container.DataItem)["GeneralInfo.last_name"] %></td><td><%# ((System.Data.DataRowView) Container.DataItem)["GeneralInfo.logon_name"] %></td><td><%# ((System.Data.DataRowView) Container.DataItem)["GeneralInfo.tel_number"] %></td></tr></ItemTemplate>
<FooterTemplate></table></FooterTemplate></asp:Repeater>
</form></body></html>
