<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="CourseMainMenu.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.CourseMainMenu" %>
<asp:Menu ID="offeredCourseMainMenu" runat="server" Orientation="Horizontal" OnMenuItemClick="offeredCourseMainMenu_MenuItemClick" />
