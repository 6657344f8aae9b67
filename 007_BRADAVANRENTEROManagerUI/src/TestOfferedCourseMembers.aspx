<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestOfferedCourseMembers.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.TestOfferedCourseMembers" %>
<%@ Register Src="~/WebUserControls/OfferedCourseMemberManagement.ascx" TagPrefix="uc" TagName="OfferedCourseMemberManagement" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <uc:OfferedCourseMemberManagement ID="OfferedCourseMemberManagement1" runat="server" />
    </form>
</body>
</html>
