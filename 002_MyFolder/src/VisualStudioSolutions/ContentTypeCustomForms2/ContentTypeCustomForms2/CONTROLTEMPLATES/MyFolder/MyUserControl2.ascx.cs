/*
 * Replaces typed entry for the Country and Town fields with two linked drop-down lists, filled
 * from a fixed in-memory list of countries and their towns. On the first request it binds the
 * country list. In edit mode it also reselects the item's stored country and town, and fills the
 * towns for that country. On every postback it validates the form digest, then copies the selected
 * texts into the form's matching TextField controls. The town list is rebuilt whenever the country
 * selection changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Utilities;

namespace ContentTypeCustomForms2.CONTROLTEMPLATES.MyFolder
{
    public partial class MyUserControl2 : UserControl
    {
        /// <summary>
        /// Both drop-downs are matched to this data by exact display text, so a stored value
        /// spelled differently finds no entry.
        /// </summary>
        private class Country
        {
            public string Name;
            public List<string> Towns;
        }

        /* Dummy data */
        private List<Country> Countries = new List<Country>()
{    
  new Country(){Name="Denmark",Towns=new List<string>(){"Copenhagen","Århus","Aalborg","Roskilde","Odense"}},    
  new Country(){Name="Finland",Towns=new List<string>(){"Helsinki","Espoo","Tampere","Vantaa","Turku"}},  
  new Country(){Name="Norway",Towns=new List<string>(){"Oslo","Bergen","Trondheim","Stavanger","Fredrikstad/Sarpsborg"}},
  new Country(){Name="Sweden",Towns=new List<string>(){"Stockholm","Gothenburg","Malmö","Uppsala","Västerås"}}
}; 

        /* Page Load */
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                if (SPContext.Current.FormContext.FormMode == SPControlMode.Edit)
                {
                    LoadFieldsValues();
                }
                else
                {
                    // A leading empty entry leaves no country chosen by default, giving the list
                    // "", Denmark, Finland, Norway, Sweden.
                    ddlCountries.DataSource = new[] { string.Empty }.Concat(Countries.Select(x => x.Name));
                    ddlCountries.DataBind();
                }
            }
            else
            {
                // The digest check comes before SaveFieldsValues, so field values are only written
                // after it.
                SPUtility.ValidateFormDigest();
                // Runs on every postback, including the one raised by changing the country, so the
                // fields always follow the current selections.
                SaveFieldsValues();
            }
        }

        protected void ddlCountries_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (null != ddlCountries.SelectedItem)
            {
                // If the empty entry is selected, Where matches no country and the town list holds
                // only the empty entry.
                ddlTowns.DataSource = new[] { string.Empty }.Concat(Countries.Where(x => x.Name == ddlCountries.SelectedItem.Text).SelectMany(x => x.Towns));
                ddlTowns.DataBind();
            }
        }

        //Save field values
        private void SaveFieldsValues()
        {
            foreach (var ctrl in SPContext.Current.FormContext.FieldControlCollection)
            {
                var field = ctrl as TextField;

                // Only TextField controls named Country or Town are changed, and only when their
                // drop-down has a selected item.
                if (null != field && "Country" == field.FieldName && null != ddlCountries.SelectedItem)
                {
                    field.Value = ddlCountries.SelectedItem.Text;
                    field.ItemFieldValue = ddlCountries.SelectedItem.Text;
                }
                if (null != field && "Town" == field.FieldName && null != ddlTowns.SelectedItem)
                {
                    field.Value = ddlTowns.SelectedItem.Text;
                    field.ItemFieldValue = ddlTowns.SelectedItem.Text;
                }
            }
        }
        //Load field values
        private void LoadFieldsValues()
        {
            //Data binding
            ddlCountries.DataSource = new[] { string.Empty }.Concat(Countries.Select(x => x.Name));
            ddlCountries.DataBind();

            //Get current SPListItem
            var currentItem = SPContext.Current.ListItem;
            var country = (string)currentItem["Country"];
            // FindByText returns null for an empty or unknown stored country, which leaves the
            // default selection and the town list unbound.
            var countryItem = ddlCountries.Items.FindByText(country);

            if (null != countryItem)
            {
                //set selected value to previous value in case of edit
                ddlCountries.ClearSelection();
                countryItem.Selected = true;

                //populate towns as drop down list is populated dynamically
                ddlTowns.DataSource = new[] { string.Empty }.Concat(Countries.Where(x => x.Name == ddlCountries.SelectedItem.Text).SelectMany(x => x.Towns));
                ddlTowns.DataBind();

                //get the town name
                var town = (string)currentItem["Town"];
                var townItem = ddlTowns.Items.FindByText(town);

                // A stored town missing from the chosen country's towns is ignored, which leaves
                // the empty entry selected.
                if (null != townItem)
                {
                    //set selected value to previous value in case of edit
                    ddlTowns.ClearSelection();
                    townItem.Selected = true;
                }
            }
        }
    }
}
