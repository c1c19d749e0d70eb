<%@ Page Inherits="STK_M02" %>
<%@ Register TagPrefix="dx" Namespace="DevExpress.Web.ASPxGridView" Assembly="stubs" %>
<%@ Register TagPrefix="asp" Namespace="System.Web.UI.WebControls" Assembly="stubs" %>
<form runat="server">
<asp:ScriptManager runat="server" />
<dx:ASPxGridView ID="ASPxGridView1" runat="server" DataSourceID="EntityDataSource1" KeyFieldName="MsgId"
 OnInitNewRow="ASPxGridView1_InitNewRow" OnCellEditorInitialize="ASPxGridView1_CellEditorInitialize"
 OnRowInserting="ASPxGridView1_RowInserting" OnRowValidating="ASPxGridView1_RowValidating"
 OnHtmlRowCreated="ASPxGridView1_HtmlRowCreated">
<Columns><dx:GridViewColumn FieldName="CLASS_NO" /><dx:GridViewColumn FieldName="CLASS_NAME" /></Columns>
</dx:ASPxGridView>
<asp:EntityDataSource ID="EntityDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:STK %>"
 ProviderName="<%$ ConnectionStrings:STK.ProviderName %>" SelectCommand="SELECT * FROM STK_CLASS ORDER BY CLASS_NO"
 InsertCommand="INSERT INTO STK_CLASS VALUES (@MsgId, @CLASS_NO, @CLASS_NAME)"
 UpdateCommand="UPDATE STK_CLASS SET CLASS_NAME = @CLASS_NAME WHERE MsgId = @MsgId" />
</form>
