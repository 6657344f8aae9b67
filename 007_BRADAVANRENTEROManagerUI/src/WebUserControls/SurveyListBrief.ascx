<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="SurveyListBrief.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.SurveyListBrief" %>
<asp:Label ID="lblSurveyWarning" runat="server" Visible="false" />
<asp:GridView ID="gvSurveys" runat="server" AutoGenerateColumns="false">
    <Columns>
        <asp:TemplateField HeaderText="Anket">
            <ItemTemplate><asp:HyperLink ID="lnkAnswer" runat="server" Text='<%# Eval("TITLE") %>' NavigateUrl='<%# GetAnswerUrl(Eval("ID").ToString()) %>' /></ItemTemplate>
        </asp:TemplateField>
        <asp:BoundField DataField="DESCRIPTION" HeaderText="Açıklama" />
    </Columns>
</asp:GridView>
