<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="StudentOfferedCourses.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.StudentOfferedCourses" %>
<asp:Label ID="lblOfferedCoursesWarning" runat="server" Visible="false" />
<ul>
<% foreach (var oc in offeredCourseList) { %>
    <li><a href="<%: GetWebUrl(oc.SPWebGuid) %>"><%: oc.Course.Name %> - <%: oc.OfferedName %></a></li>
<% } %>
</ul>
