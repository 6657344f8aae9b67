<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WelcomeMenu.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.WelcomeMenu" %>
<% if (IsUserAuthenticated) { %>
    <% if (CurrentPerson != null) { %>Hoş geldiniz, <%: CurrentPerson.Name %> <%: CurrentPerson.LastName %><% } %>
<% } else { %>
<div id="divisionForgotPassword" runat="server">
    <asp:Label ID="labelEmail" runat="server" Text="E-Posta" />
    <asp:TextBox ID="textBoxEmail" runat="server" />
    <asp:Button ID="buttonCreatePassword" runat="server" Text="Şifremi unuttum" OnClick="CreatePassword" />
</div>
<% } %>
