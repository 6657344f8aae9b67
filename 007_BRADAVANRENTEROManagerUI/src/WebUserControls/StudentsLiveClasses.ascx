<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="StudentsLiveClasses.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.StudentsLiveClasses" %>
<asp:Label ID="lblLiveClassWarning" runat="server" Visible="false" />
<ul>
<% foreach (var item in LiveClassItemList) { %>
    <li><%: item.title %> (<%: item.EventDate.ToString("g") %> - <%: item.EndDate.ToString("g") %>) <a href="<%: item.LiveClassLink %>"><%: item.LiveClassLink %></a></li>
<% } %>
</ul>
