<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="WelcomeScreen.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.WelcomeScreen" %>
<% if (IsUserAuthenticated) { %>
<div class="welcome">Hoş geldiniz, <%= Server.HtmlEncode(Page.User.Identity.Name) %>.</div>
<% } else { %>
<div class="welcome">RENTERO'ya hoş geldiniz. Lütfen <a href="<%= ResolveUrl(FormsAuthentication.LoginUrl) %>&amp;ReturnUrl=<%= Server.UrlEncode(Request.RawUrl) %>">giriş yapınız</a>.</div>
<% } %>
