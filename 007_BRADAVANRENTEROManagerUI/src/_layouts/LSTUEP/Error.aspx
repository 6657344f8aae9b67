<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Error.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI._layouts.LSTUEP.Error" %>
<!DOCTYPE html>
<html>
<head><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
    <p>Bir hata oluştu. İşleminiz tamamlanamadı.</p>
    </form>
</body>
</html>
