<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrgTest.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.OrgTest" %>
<%@ Register Src="~/WebUserControls/OrganizationManagement.ascx" TagPrefix="uc" TagName="OrganizationManagement" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <uc:OrganizationManagement ID="OrganizationManagement1" runat="server" />
    </form>
</body>
</html>
