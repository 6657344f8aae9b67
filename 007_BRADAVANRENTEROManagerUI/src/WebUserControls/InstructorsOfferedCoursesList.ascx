<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="InstructorsOfferedCoursesList.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.InstructorsOfferedCoursesList" %>
<asp:HiddenField ID="hiddenInstructorId" runat="server" />
<ul>
<% foreach (var oc in InstructorsOfferedCourses) { %>
    <li><a href="<%: GetWebUrl(oc.SPWebGuid) %>"><%: oc.Course.Name %> - <%: oc.OfferedName %></a></li>
<% } %>
</ul>
