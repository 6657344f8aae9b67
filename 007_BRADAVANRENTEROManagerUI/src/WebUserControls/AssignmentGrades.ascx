<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="AssignmentGrades.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.AssignmentGrades" %>
<%@ Register Src="~/WebUserControls/DataExporter.ascx" TagPrefix="uc" TagName="DataExporter" %>
<asp:GridView ID="gvGrades" runat="server" AutoGenerateColumns="true" />
<uc:DataExporter ID="DataExporter1" runat="server" />
