<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CreatePersonalSite.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.CreatePersonalSite" %>
<% if (IsRegisteredUser) { %>
    <% if (DoesUserHavePersonalSite) { %>
        <a href="<%: PersonalSiteForCurrentUser %>">Kişisel Sayfam</a>
    <% } else { %>
        <a href="<%: CreatePersonalSiteUrl %>">Kişisel sayfanı oluştur</a>
    <% } %>
<% } %>
