<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OrganizationManagement.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.OrganizationManagement" %>
<%@ Register Src="~/WebUserControls/OrganizationTree.ascx" TagPrefix="uc" TagName="OrganizationTree" %>
<%@ Register Src="~/WebUserControls/OrganizationInfo.ascx" TagPrefix="uc" TagName="OrganizationInfo" %>
<table>
    <tr>
        <td valign="top"><uc:OrganizationTree ID="OrganizationTree1" runat="server" /></td>
        <td valign="top">
            <asp:Label ID="lblMessage" runat="server" />
            <uc:OrganizationInfo ID="OrganizationInfo1" runat="server" />
            <asp:Button ID="btnNew" runat="server" OnClick="btnNew_Click" />
            <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" OnClick="btnDelete_Click" />
        </td>
    </tr>
</table>
