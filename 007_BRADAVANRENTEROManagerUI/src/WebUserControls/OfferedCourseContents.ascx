<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OfferedCourseContents.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.OfferedCourseContents" %>
<a href="<%: UploadNewItemLink %>">Yeni içerik yükle</a>
<% if (ContentCollection != null) { %>
<ul>
<% foreach (var item in ContentCollection) { %>
    <li><a href="<%: item.Url %>"><%: item.Title %></a> <a href="<%: ELearningLink(item.Id) %>">E-öğrenme</a></li>
<% } %>
</ul>
<% } %>
