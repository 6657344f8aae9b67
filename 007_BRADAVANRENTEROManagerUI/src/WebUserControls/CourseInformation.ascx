<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CourseInformation.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.CourseInformation" %>
<% if (studentList != null && instructorList != null) { %>
<p>Katılımcı sayısı: <%= AttendanceCount %></p>
<p>Öğrenci sayısı: <%= studentList.Count %></p>
<ul>
<% foreach (var person in studentList) { %>
    <li><%: person.Name %> <%: person.LastName %></li>
<% } %>
</ul>
<p>Öğretmen sayısı: <%= instructorList.Count %></p>
<ul>
<% foreach (var person in instructorList) { %>
    <li><%: person.Name %> <%: person.LastName %></li>
<% } %>
</ul>
<% } %>
