<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OfferedCourseMemberPresence.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.OfferedCourseMemberPresence" %>
<% if (instructorList != null) { %>
<p>Öğretmenler</p>
<ul>
<% foreach (var person in instructorList) { %>
    <li><%: person.Name %> <%: person.LastName %></li>
<% } %>
</ul>
<% } %>
<% if (studentList != null) { %>
<p>Öğrenciler</p>
<ul>
<% foreach (var person in studentList) { %>
    <li><%: person.Name %> <%: person.LastName %></li>
<% } %>
</ul>
<% } %>
