<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestCourseList.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.TestCourseList" %>
<%@ Register Src="~/WebUserControls/OrganizationTree.ascx" TagPrefix="uc" TagName="OrganizationTree" %>
<%@ Register Src="~/WebUserControls/CourseList.ascx" TagPrefix="uc" TagName="CourseList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <uc:OrganizationTree ID="OrganizationTree1" runat="server" />
        <uc:CourseList ID="CourseList1" runat="server" />
    </form>
</body>
</html>
