<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GradeSchemaTest.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.GradeSchemaTest" %>
<%@ Register Src="~/WebUserControls/GradeSchemaTest.ascx" TagPrefix="uc" TagName="GradeSchemaTest" %>
<!DOCTYPE html>
<html>
<head><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <uc:GradeSchemaTest ID="GradeSchemaManagement1" runat="server" />
    </form>
</body>
</html>
