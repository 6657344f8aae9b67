<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="LoginForm.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.LoginForm" %>
<table>
    <tr><td>Kullanıcı Adı</td><td><asp:TextBox ID="txtUsername" runat="server" /></td></tr>
    <tr><td>Şifre</td><td><asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></td></tr>
    <tr><td></td><td><asp:Button ID="btnLogin" runat="server" Text="Giriş" OnClick="BtnLoginClick" /></td></tr>
</table>
