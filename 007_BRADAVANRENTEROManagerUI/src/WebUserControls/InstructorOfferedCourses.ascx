<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="InstructorOfferedCourses.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.InstructorOfferedCourses" %>
<ul>
<% foreach (var oc in offeredCourseList) { %>
    <li><a href="<%: GetWebUrl(oc.SPWebGuid) %>"><%: oc.Course.Name %> - <%: oc.OfferedName %></a></li>
<% } %>
</ul>
