<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="DataExporter.ascx.cs" Inherits="BRADAVAN.RENTERO.Manager.UI.WebUserControls.DataExporter" %>
<asp:DropDownList ID="ddlExportFormats" runat="server" />
<asp:Button ID="btnExport" runat="server" OnClick="btnExport_Click" />
