<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MessageBox.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.MessageBox" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <p><%: Message %></p>
        <% if (ShowOKButton) { %><asp:Button ID="btnOk" runat="server" Text="Tamam" OnClick="BtnOkClick" /><% } %>
        <% if (ShowCancelButton) { %><asp:Button ID="btnCalcel" runat="server" Text="İptal" OnClick="BtnCalcelClick" /><% } %>
    </form>
</body>
</html>
