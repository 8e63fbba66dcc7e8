<%@ Control Language="C#" AutoEventWireup="true" Inherits="ContentTypeCustomForms.CONTROLTEMPLATES.MyFolder.MyUserControl" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<asp:Table ID="Table1" runat="server"><asp:TableRow>
    <asp:TableCell><SharePoint:FieldLabel ID="flMyField" runat="server" FieldName="MyField" /></asp:TableCell>
    <asp:TableCell>
        <asp:TextBox ID="myTextBox" runat="server" />
        <SharePoint:FormField ID="ffMyField" runat="server" FieldName="MyField" Visible="false" />
        <SharePoint:FieldDescription ID="fdMyField" runat="server" FieldName="MyField" />
    </asp:TableCell>
</asp:TableRow></asp:Table>
