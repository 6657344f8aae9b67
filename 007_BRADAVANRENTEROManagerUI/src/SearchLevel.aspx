<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SearchLevel.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.SearchLevel" %>
<%@ Register Src="~/WebUserControls/SearchLabel.ascx" TagPrefix="uc" TagName="SearchLabel" %>
<!DOCTYPE html>
<html>
<head><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <uc:SearchLabel ID="SearchLevel1" runat="server" />
    </form>
</body>
</html>
