<%@ Control Language="C#" AutoEventWireup="true" Inherits="ContentTypeCustomForms2.CONTROLTEMPLATES.MyFolder.MyUserControl2" %>
<%@ Register TagPrefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint" %>
<SharePoint:FieldLabel ID="flCountry" runat="server" FieldName="Country" />
<asp:DropDownList ID="ddlCountries" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCountries_SelectedIndexChanged" />
<SharePoint:FormField ID="ffCountry" runat="server" FieldName="Country" Visible="false" />
<SharePoint:FieldDescription ID="fdCountry" runat="server" FieldName="Country" />
<br />
<SharePoint:FieldLabel ID="flTown" runat="server" FieldName="Town" />
<asp:DropDownList ID="ddlTowns" runat="server" />
<SharePoint:FormField ID="ffTown" runat="server" FieldName="Town" Visible="false" />
<SharePoint:FieldDescription ID="fdTown" runat="server" FieldName="Town" />
