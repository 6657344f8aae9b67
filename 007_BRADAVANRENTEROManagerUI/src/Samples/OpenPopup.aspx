<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OpenPopup.aspx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.Samples.OpenPopup" %>
<%@ Register Src="~/WebUserControls/TextValuePair.ascx" TagPrefix="uc" TagName="TextValuePair" %>
<%@ Register Src="~/WebUserControls/PopupControl.ascx" TagPrefix="uc" TagName="PopupControl" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>RENTERO</title></head>
<body>
    <form id="form1" runat="server">
        <script type="text/javascript">
            function setValues(text, value) {
                document.getElementById('<%= ucOrganization.TextboxClientID %>').value = text;
                document.getElementById('<%= ucOrganization.ValueClientID %>').value = value;
            }
        </script>
        <uc:TextValuePair ID="ucOrganization" runat="server" />
        <uc:PopupControl ID="ucPopupControl" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Gönder" OnClick="Button1_Click" />
    </form>
</body>
</html>
