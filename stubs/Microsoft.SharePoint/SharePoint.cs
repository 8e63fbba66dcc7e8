// A stand-in for SharePoint's server object model: only the members the forms and the example host use.
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

namespace Microsoft.SharePoint
{
    public enum SPControlMode { New, Edit }

    public class SPContext
    {
        //per request, set by the host before the form's controls initialise
        public static SPContext Current
        {
            get { return (SPContext)HttpContext.Current.Items[typeof(SPContext)]; }
            set { HttpContext.Current.Items[typeof(SPContext)] = value; }
        }
        public SPFormContext FormContext { get; } = new SPFormContext();
        public SPListItem ListItem { get; set; }
    }

    public class SPFormContext
    {
        public SPControlMode FormMode { get; set; }
        public List<Control> FieldControlCollection { get; } = new List<Control>();
    }

    public class SPListItem
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string fieldName]
        {
            // Unlike SharePoint, where an unknown field name throws an ArgumentException, this
            // stub gives null.
            get { object value; return values.TryGetValue(fieldName, out value) ? value : null; }
            set { values[fieldName] = value; }
        }
    }
}

namespace Microsoft.SharePoint.Utilities
{
    public static class SPUtility
    {
        //the stand-in keeps no form digest to check
        public static void ValidateFormDigest() { }
    }
}

namespace Microsoft.SharePoint.WebControls
{
    public class TextField : Control
    {
        public string FieldName { get; set; }
        public object Value { get; set; }
        public object ItemFieldValue { get; set; }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            SPContext.Current.FormContext.FieldControlCollection.Add(this);
        }
    }

    public class FormField : Control
    {
        private readonly TextField field = new TextField();

        public FormField() { Controls.Add(field); }
        public string FieldName { get { return field.FieldName; } set { field.FieldName = value; } }
    }

    public class FieldLabel : Control
    {
        public string FieldName { get; set; }

        protected override void Render(HtmlTextWriter writer) { writer.WriteEncodedText(FieldName); }
    }

    public class FieldDescription : Control
    {
        /// <summary>
        /// Renders nothing here, unlike SharePoint's FieldDescription, which writes the field's
        /// description.
        /// </summary>
        public string FieldName { get; set; }
    }
}
