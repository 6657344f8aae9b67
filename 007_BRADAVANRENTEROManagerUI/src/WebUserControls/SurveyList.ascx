<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SurveyList.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.SurveyList" %>
<% if (surveys != null) { %>
<ul>
<% foreach (var survey in surveys) { %>
    <li><%: survey %></li>
<% } %>
</ul>
<% } %>
