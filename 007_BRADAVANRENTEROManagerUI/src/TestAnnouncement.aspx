<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="TestAnnouncement.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.TestAnnouncement" %>
<%@ Register Src="~/WebUserControls/AnnouncementManagement.ascx" TagPrefix="uc" TagName="AnnouncementManagement" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <uc:AnnouncementManagement ID="AnnouncementManagement1" runat="server" />
    </form>
</body>
</html>
