<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="InstructorHorizontalMenu.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.InstructorHorizontalMenu" %>
<asp:Menu ID="studentMainMenu" runat="server" Orientation="Horizontal">
    <Items>
        <asp:MenuItem Text="Kişisel Sayfam" Value="PersonalSite" />
    </Items>
</asp:Menu>
