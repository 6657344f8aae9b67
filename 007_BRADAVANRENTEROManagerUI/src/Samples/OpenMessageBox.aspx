<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OpenMessageBox.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.Samples.OpenMessageBox" %>
<!DOCTYPE html>
<html>
<head><title>RENTERO</title>
<script type="text/javascript">
    function openMessageBox() {
        var box = document.getElementById('messageBox');
        box.src = '../MessageBox.aspx?message=' + encodeURIComponent('Emin misin?') + '&type=question&onclickfunction=cb';
        box.style.display = 'block';
    }
    function cb(r) {
        document.getElementById('<%= hdnTrueFalse.ClientID %>').value = (r == 'true') ? '5' : '3';
        document.getElementById('messageBox').style.display = 'none';
        __doPostBack('<%= Button2.UniqueID %>', '');
    }
</script>
</head>
<body>
    <form id="form1" runat="server">
        <a href="#" onclick="openMessageBox(); return false;">Mesaj kutusunu aç</a>
        <iframe id="messageBox" style="display:none"></iframe>
        <asp:HiddenField ID="hdnTrueFalse" runat="server" />
        <asp:Button ID="Button2" runat="server" Text="Gönder" OnClick="Button2_Click" UseSubmitBehavior="false" />
        <asp:Label ID="lblGoccum" runat="server" />
    </form>
</body>
</html>
