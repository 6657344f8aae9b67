<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI._Default" %>
<!DOCTYPE html>
<html>
<head><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <h1>RENTERO</h1>
    </form>
</body>
</html>
