namespace ContentTypeCustomForms.CONTROLTEMPLATES.MyFolder
{
    public partial class MyUserControl
    {
        protected global::System.Web.UI.WebControls.Table Table1;

        protected global::Microsoft.SharePoint.WebControls.FieldLabel flMyField;

        protected global::System.Web.UI.WebControls.TextBox myTextBox;

        protected global::Microsoft.SharePoint.WebControls.FormField ffMyField;

        protected global::Microsoft.SharePoint.WebControls.FieldDescription fdMyField;
    }
}
