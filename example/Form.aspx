<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Import Namespace="Microsoft.SharePoint" %>
<%@ Import Namespace="Microsoft.SharePoint.WebControls" %>
<script runat="server">
    //Plays SharePoint's list form: a New form, or the Edit form of item ID, for the content type's
    //control; Save writes the form's field controls into the list item, kept in memory.
    static readonly List<SPListItem> Items = new List<SPListItem>();

    protected void Page_Init(object sender, EventArgs e)
    {
        int id;
        var edit = int.TryParse(Request.QueryString["ID"], out id);
        SPContext.Current = new SPContext { ListItem = edit ? Items[id - 1] : new SPListItem() };
        SPContext.Current.FormContext.FormMode = edit ? SPControlMode.Edit : SPControlMode.New;
        Holder.Controls.Add(LoadControl("~/_controltemplates/MyFolder/" + Request.QueryString["Control"] + ".ascx"));
    }

    protected void Save_Click(object sender, EventArgs e)
    {
        var item = SPContext.Current.ListItem;
        foreach (TextField field in SPContext.Current.FormContext.FieldControlCollection)
            item[field.FieldName] = field.ItemFieldValue;
        int id;
        lock (Items)
        {
            if (!Items.Contains(item))
                Items.Add(item);
            id = Items.IndexOf(item) + 1;
        }
        Response.Redirect("Form.aspx?Control=" + Request.QueryString["Control"] + "&ID=" + id);
    }
</script>
<form runat="server">
    <asp:PlaceHolder ID="Holder" runat="server" />
    <asp:Button ID="Save" runat="server" Text="Save" OnClick="Save_Click" />
</form>
