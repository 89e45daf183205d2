/*
 * Fills the about box when it loads. Captions are translated first, then the product name from
 * AppModule.AppName and the version of the executing assembly are shown, and finally the licence
 * text box is built from AppModule.CurrentLicense. The OK button only sets DialogResult, which
 * closes the form when it is shown modally.
 */
using Parcels.classes;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Parcels.forms
{
    /// <summary>
    /// About box: product, version and the data of the loaded licence. CurrentLicense may be null
    /// (settings or translations failed before the licence check).
    /// </summary>
    public partial class FrmAbout : Form
    {
        public FrmAbout()
        {
            InitializeComponent();
        }

        private void LoadTranslations()
        {
            Text = AppModule.Translate("ABOUT", "About");
            GrpLicense.Text = AppModule.Translate("LICENSE", "Licence");
        }

        private void LoadLicense()
        {
            DraneVik.DraneVik lic = AppModule.CurrentLicense;

            if (lic == null)
            {
                TxtLicense.Text = AppModule.Translate("NO_LICENSE_LOADED", "No licence loaded");
                return;
            }

            string nl = Environment.NewLine;
            // Builds one line per licence field with a translated label. Dates use the current
            // culture's short date format, and the subproducts are joined with ", ", so two
            // subproducts A and B show as "A, B".
            TxtLicense.Text = AppModule.Translate("LIC_ORGANISATION", "Organisation") + ": " + lic.Organisation + nl +
                AppModule.Translate("LIC_CONTACT", "Contact") + ": " + lic.Contact + nl +
                AppModule.Translate("LIC_COUNTRY", "Country") + ": " + lic.Country + nl +
                AppModule.Translate("LIC_EMAIL", "E-mail") + ": " + lic.EMail + nl +
                AppModule.Translate("LIC_NUMBER", "Licence number") + ": " + lic.LicNumber + nl +
                AppModule.Translate("LIC_START_DATE", "Valid from") + ": " + lic.StartDate.ToShortDateString() + nl +
                AppModule.Translate("LIC_END_DATE", "Valid until") + ": " + lic.EndDate.ToShortDateString() + nl +
                AppModule.Translate("LIC_SUBPRODUCTS", "Subproducts") + ": " + string.Join(", ", lic.SubProducts);
        }

        private void FrmAbout_Load(object sender, EventArgs e)
        {
            LoadTranslations();

            LblProduct.Text = AppModule.AppName;
            // The version is the executing assembly's version, shown after the translated word.
            LblVersion.Text = AppModule.Translate("VERSION", "Version") + " " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
            LoadLicense();
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
