<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="OfferedListForCourse.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.OfferedListForCourse" %>
<asp:GridView ID="offeredListGridView" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateField HeaderText="Sınıf">
            <ItemTemplate><asp:HyperLink ID="lnkWeb" runat="server" NavigateUrl='<%# GetWebUrl(Eval("SPWebGuid").ToString()) %>' Text='<%# Eval("OfferedName") %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:TemplateField HeaderText="Durum">
            <ItemTemplate><%# ShowActiveStatus(Eval("IsActive")) %></ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
