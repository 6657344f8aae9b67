<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="ShowMyAssignments.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.ShowMyAssignments" %>
<% if (CurrentOfferedCourse != null) { %>
<a href="<%: GetWebUrl(CurrentOfferedCourse.SPWebGuid) %>/Sayfalar/Odevler.aspx">Ödevlerim</a>
<% } %>
