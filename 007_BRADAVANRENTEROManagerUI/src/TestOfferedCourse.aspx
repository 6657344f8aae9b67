<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestOfferedCourse.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.TestOfferedCourse" %>
<%@ Register Src="~/WebUserControls/OfferedCourseManagement.ascx" TagPrefix="uc" TagName="OfferedCourseManagement" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <uc:OfferedCourseManagement ID="OfferedCourseManagement1" runat="server" />
    </form>
</body>
</html>
