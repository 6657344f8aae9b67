<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AssignmentListBrief.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.AssignmentListBrief" %>
<asp:Label ID="lblAssignmentWarning" runat="server" Visible="false" />
<asp:GridView ID="assignmentListGridView" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:BoundField DataField="Title" HeaderText="Ödev" />
        <asp:BoundField DataField="DueDate" HeaderText="Son Teslim Tarihi" />
        <asp:TemplateField HeaderText="Ders">
            <ItemTemplate><%# GetWebUrl(Eval("SPWebGuid").ToString()) %></ItemTemplate>
        </asp:TemplateField>
    </Columns>
</asp:GridView>
