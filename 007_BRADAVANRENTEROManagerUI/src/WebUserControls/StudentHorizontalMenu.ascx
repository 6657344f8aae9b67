<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="StudentHorizontalMenu.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.StudentHorizontalMenu" %>
<asp:Menu ID="studentMainMenu" runat="server" Orientation="Horizontal">
    <Items>
        <asp:MenuItem Text="Kişisel Sayfam" Value="PersonalSite" />
    </Items>
</asp:Menu>
