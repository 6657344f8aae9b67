<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CourseMenu.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.CourseMenu" %>
<ul>
    <li><a href="<%: MainPageUrl %>">Ana Sayfa</a></li>
<% if (IsInOfferedCourse) { %>
    <li><a href="<%: CoursePageUrl %>">Ders Bilgisi</a></li>
    <li><a href="<%: AnnouncementPageUrl %>">Duyurular</a></li>
    <li><a href="<%: AcademicCalendarPageUrl %>">Ders Takvimi</a></li>
    <li><a href="<%: CourseMaterials %>">Materyaller</a></li>
    <li><a href="<%: SharedDocumentsPageUrl %>">Paylaşılan Belgeler</a></li>
    <li><a href="<%: MyAssignmentsPageUrl %>">Ödevler</a></li>
    <li><a href="<%: MyNotesPageUrl %>">Notlar</a></li>
    <li><a href="<%: MultimediaPageUrl %>">Multimedya</a></li>
    <li><a href="<%: WikiPageUrl %>">Wiki</a></li>
    <li><a href="<%: DiscussionBoardPageUrl %>">Forum</a></li>
    <% if (IsInStudentMode) { %>
    <li><a href="<%: LiveClassWarningPageUrl %>">Canlı Ders</a></li>
    <% } else { %>
    <li><a href="<%: LiveClassManagementPageUrl %>">Canlı Ders Yönetimi</a></li>
    <% } %>
<% } %>
    <li><a href="<%: WhatIsRENTEROPageUrl %>">RENTERO Nedir?</a></li>
</ul>
