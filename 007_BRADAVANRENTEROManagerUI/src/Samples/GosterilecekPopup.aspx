<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GosterilecekPopup.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.Samples.GosterilecekPopup" %>
<!DOCTYPE html>
<html>
<head><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ListBox ID="ListBox1" runat="server">
            <asp:ListItem Text="Bir" Value="1" />
            <asp:ListItem Text="İki" Value="2" />
        </asp:ListBox>
        <asp:Button ID="Button1" runat="server" Text="Seç" OnClick="Button1_Click" />
    </form>
</body>
</html>
