<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DirectorHorizontalMenu.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.DirectorHorizontalMenu" %>
<asp:Menu ID="directorMainMenu" runat="server" Orientation="Horizontal">
    <Items>
        <asp:MenuItem Text="Kişisel Sayfam" Value="PersonalSite" />
    </Items>
</asp:Menu>
