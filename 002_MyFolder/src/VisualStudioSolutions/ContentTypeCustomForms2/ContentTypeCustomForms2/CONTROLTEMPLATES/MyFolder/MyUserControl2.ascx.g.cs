namespace ContentTypeCustomForms2.CONTROLTEMPLATES.MyFolder
{
    public partial class MyUserControl2
    {
        protected global::Microsoft.SharePoint.WebControls.FieldLabel flCountry;

        protected global::System.Web.UI.WebControls.DropDownList ddlCountries;

        protected global::Microsoft.SharePoint.WebControls.FormField ffCountry;

        protected global::Microsoft.SharePoint.WebControls.FieldDescription fdCountry;

        protected global::Microsoft.SharePoint.WebControls.FieldLabel flTown;

        protected global::System.Web.UI.WebControls.DropDownList ddlTowns;

        protected global::Microsoft.SharePoint.WebControls.FormField ffTown;

        protected global::Microsoft.SharePoint.WebControls.FieldDescription fdTown;
    }
}
