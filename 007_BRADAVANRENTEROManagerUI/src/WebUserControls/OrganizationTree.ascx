<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OrganizationTree.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.OrganizationTree" %>
<asp:TreeView ID="OrganizationDetailTree" runat="server" OnSelectedNodeChanged="OrganizationDetailTreeSelectedNodeChanged" />
