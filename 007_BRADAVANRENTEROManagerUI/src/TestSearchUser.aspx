<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestSearchUser.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.TestSearchUser" %>
<%@ Register Src="~/WebUserControls/SearchUser.ascx" TagPrefix="uc" TagName="SearchUser" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <uc:SearchUser ID="SearchUser1" runat="server" MultiSelect="true" />
    </form>
</body>
</html>
