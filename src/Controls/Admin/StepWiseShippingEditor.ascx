<%@ Control language="c#" Codebehind="StepWiseShippingEditor.ascx.cs" AutoEventWireup="false" Inherits="DranoLix.Controls.Admin.StepWiseShippingEditor" %>
<table><tr><th>Order total up to</th><th>Charge</th></tr>
<asp:Repeater id="Steps" runat="server"><ItemTemplate><tr>
<td><asp:TextBox id="UpTo" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "UpTo") %>' /></td>
<td><asp:TextBox id="Charge" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Charge") %>' /></td>
</tr></ItemTemplate></asp:Repeater></table>
<asp:Label id="ErrorMessage" runat="server" Text="Every value must be a number." /><br>
<asp:Button id="UpdateButton" runat="server" Text="Update" />
<asp:Button id="CancelButton" runat="server" Text="Cancel" />
