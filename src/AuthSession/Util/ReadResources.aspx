<%@ Page language="c#" Codebehind="ReadResources.aspx.cs" AutoEventWireup="false" Inherits="AuthSession.Util.ReadResources" %>
<html><body><form runat="server">
Resource <asp:DropDownList id="lbResources" runat="server" />
<asp:Button id="btnProperties" runat="server" Text="Properties" />
<asp:Table id="Table1" runat="server" />
<asp:Repeater id="LineItemRepeater" runat="server" />
</form></body></html>
