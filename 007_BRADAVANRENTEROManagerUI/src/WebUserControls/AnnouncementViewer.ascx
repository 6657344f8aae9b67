<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AnnouncementViewer.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.AnnouncementViewer" %>
<asp:Image ID="imageDirectorAnnouncement" runat="server" AlternateText="İdari Duyurular" />
<% if (Announcements != null) { %>
<ul>
<% foreach (var announcement in Announcements) { %>
    <li><b><%: announcement.Title %></b> (<%: announcement.Created.ToShortDateString() %>)<br /><%: announcement.Body %></li>
<% } %>
</ul>
<% } %>
<asp:Image ID="imageWebAnnouncement" runat="server" AlternateText="Duyurular" />
<% if (WebAnnouncements != null) { %>
<ul>
<% foreach (var announcement in WebAnnouncements) { %>
    <li><b><%: announcement.Title %></b> (<%: announcement.Created.ToShortDateString() %>)<br /><%: announcement.Body %></li>
<% } %>
</ul>
<% } %>
<% if (!IsInStudentMode) { %>
<a href="<%: AddNewAnnouncementToCurrentWebLink %>">Yeni duyuru ekle</a>
<% } %>
