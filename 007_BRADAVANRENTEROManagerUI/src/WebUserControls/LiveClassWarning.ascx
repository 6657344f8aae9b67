<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="LiveClassWarning.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.LiveClassWarning" %>
<asp:MultiView ID="mvLiveClassWarning" runat="server">
    <asp:View ID="vLiveClassList" runat="server">
        <p><%: courseName %> canlı dersleri</p>
        <% if (calendarItems != null) { %>
        <ul>
        <% foreach (var item in calendarItems) { %>
            <li><%: item.title %> (<%: item.EventDate.ToString("g") %> - <%: item.EndDate.ToString("g") %>) <a href="<%: item.LiveClassLink %>"><%: item.LiveClassLink %></a></li>
        <% } %>
        </ul>
        <% } %>
        <asp:Label ID="lblLiveClassListWarning" runat="server" Visible="false" />
        <p>Canlı ders talepleriniz</p>
        <asp:Label ID="lblLiveClassRequestListWarning" runat="server" Visible="false" />
        <asp:GridView ID="gvLiveClassRequest" runat="server" AutoGenerateColumns="false" OnRowCommand="gvLiveClassRequest_RowCommand">
            <Columns>
                <asp:BoundField DataField="Title" HeaderText="Başlık" />
                <asp:BoundField DataField="EventDate" HeaderText="Başlangıç" />
                <asp:BoundField DataField="EndDate" HeaderText="Bitiş" />
                <asp:TemplateField>
                    <ItemTemplate>
                        <asp:LinkButton ID="lnkEditLiveClassRequest" runat="server" CommandName="editLiveClassRequest" CommandArgument='<%# Eval("ID") %>' Text="Düzenle" />
                        <asp:LinkButton ID="lnkDeleteLiveClassRequest" runat="server" CommandName="deleteLiveClassRequest" CommandArgument='<%# Eval("ID") %>' Text="Sil" OnClientClick="return confirm('Kayıt silinsin mi?');" />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <% if (isStudentInOfferedCourse) { %>
        <asp:Button ID="btnAddLiveClassRequest" runat="server" Text="Canlı ders talep et" OnClick="btnAddLiveClassRequest_Click" />
        <% } %>
    </asp:View>
    <asp:View ID="vLiveClassForm" runat="server">
        <asp:Label ID="lblLiveClassRequestFormWarning" runat="server" Visible="false" />
        <table>
            <tr><td>Başlık</td><td><asp:TextBox ID="txtTitle" runat="server" /></td></tr>
            <tr><td>Başlangıç</td><td><asp:TextBox ID="txtStart" runat="server" /><asp:DropDownList ID="ddlStartHour" runat="server" />:<asp:DropDownList ID="ddlStartMinute" runat="server" /></td></tr>
            <tr><td>Bitiş</td><td><asp:TextBox ID="txtDue" runat="server" /><asp:DropDownList ID="ddlDueHour" runat="server" />:<asp:DropDownList ID="ddlDueMinute" runat="server" /></td></tr>
            <tr><td>Açıklama</td><td><asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></td></tr>
        </table>
        <asp:HiddenField ID="hdnLiveClassRequest" runat="server" />
        <asp:Button ID="btnSaveLiveClass" runat="server" Text="Kaydet" OnClick="btnSaveLiveClass_Click" />
        <asp:Button ID="btnCancelLiveClassForm" runat="server" Text="İptal" OnClick="btnCancelLiveClassForm_Click" />
    </asp:View>
</asp:MultiView>
