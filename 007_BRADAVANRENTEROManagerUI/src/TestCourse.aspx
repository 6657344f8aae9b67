<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestCourse.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.TestCourse" %>
<%@ Register Src="~/WebUserControls/CourseManagement.ascx" TagPrefix="uc" TagName="CourseManagement" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <uc:CourseManagement ID="CourseManagement1" runat="server" />
    </form>
</body>
</html>
