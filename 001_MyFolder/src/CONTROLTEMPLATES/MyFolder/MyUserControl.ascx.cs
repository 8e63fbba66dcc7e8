using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;

namespace ContentTypeCustomForms.CONTROLTEMPLATES.MyFolder
{
    public partial class MyUserControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Edit mode shows the stored value, and any other mode gets the weekday text. On postback
        /// the digest check runs before any field is changed.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //on page load, not on postback
            if (!IsPostBack)
            {
                //we are in edit form, fill fields with common values
                if (SPContext.Current.FormContext.FormMode == SPControlMode.Edit)
                    LoadFieldsValues();
                else
                    myTextBox.Text = "Today is " + DateTime.Now.DayOfWeek + ".";
            }
            else
            {
                //the form digest is required for postbacks
                SPUtility.ValidateFormDigest();

                //update the fields with the modified values
                SetFieldsValues();
            }
        }
        /// <summary>
        /// Runs on every postback, and Page_Load fires before the form's save handlers.
        /// </summary>
        private void SetFieldsValues()
        {
            //update the fields based on what the user entered on the custom client form
            foreach (var control in SPContext.Current.FormContext.FieldControlCollection)
            {
                //set the text field's value to the user's input
                var textField = control as TextField;
                // The comparison is case-sensitive. Any other field control is left as is.
                if (textField != null && "MyField" == textField.FieldName)
                {
                    textField.Value = myTextBox.Text;
                    textField.ItemFieldValue = myTextBox.Text;
                }
            }
        }
        /// <summary>
        /// A non-string value in MyField makes this cast throw. A null value stays null.
        /// </summary>
        private void LoadFieldsValues()
        {
            //render the form with common values
            myTextBox.Text = (String)SPContext.Current.ListItem["MyField"];
        }

    }
}
