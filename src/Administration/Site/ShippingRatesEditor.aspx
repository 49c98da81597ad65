<%@ Page language="c#" Codebehind="ShippingRatesEditor.aspx.cs" AutoEventWireup="false" Inherits="DranoLix.Administration.Site.ShippingRatesEditor" %>
<%@ Register TagPrefix="DranoLix" TagName="StepWiseShippingEditor" Src="../../Controls/Admin/StepWiseShippingEditor.ascx" %>
<html><body><form runat="server">
<DranoLix:StepWiseShippingEditor id="StepWiseShippingEditor1" runat="server" />
</form></body></html>
