<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OrganizationInfo.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.OrganizationInfo" %>
<asp:HiddenField ID="hiddenOrganizationId" runat="server" Value="0" />
<asp:HiddenField ID="hiddenParentOrganizationId" runat="server" Value="0" />
<table>
    <tr>
        <td><asp:Label ID="labelOrganizationName" runat="server" /></td>
        <td><asp:TextBox ID="textBoxOrganizationName" runat="server" /></td>
    </tr>
    <tr>
        <td><asp:Label ID="labelParentOrganizationName" runat="server" /></td>
        <td><asp:TextBox ID="textBoxParentOrganizationName" runat="server" ReadOnly="true" /></td>
    </tr>
</table>
