<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestUserManagement.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.TestUserManagement" %>
<%@ Register Src="~/WebUserControls/UserManagement.ascx" TagPrefix="uc" TagName="UserManagement" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <uc:UserManagement ID="UserManagement1" runat="server" />
    </form>
</body>
</html>
