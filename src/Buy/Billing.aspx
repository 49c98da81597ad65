<%@ Page language="c#" Codebehind="Billing.aspx.cs" AutoEventWireup="false" Inherits="DranoLix.Buy.Billing" %>
<%@ Register TagPrefix="DranoLix" TagName="Address" Src="../Controls/Forms/Buy/Address.ascx" %>
<html><body><form runat="server">
<DranoLix:Address id="Address1" runat="server" />
<asp:Button id="NextButton" runat="server" Text="Next" />
</form></body></html>
