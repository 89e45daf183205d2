using Parcels.classes;
using System;
using System.IO;
using System.Windows.Forms;

namespace Parcels.forms
{
    /// <summary>
    /// Shown when the licence check fails. It shows the hardware key to send with the request and
    /// the address to ask for a licence, and copies the licence file the user picks next to the
    /// plug-in. It checks nothing: the file is verified the next time the plug-in loads.
    /// </summary>
    public partial class FrmSetLicense : Form
    {
        public FrmSetLicense()
        {
            InitializeComponent();
        }

        private void LoadTranslations()
        {
            Text = AppModule.Translate("SET_LICENSE", "Licence");
            LblHardwareKey.Text = AppModule.Translate("HARDWARE_KEY", "Hardware key");
            LblMailForLics.Text = AppModule.Translate("MAIL_FOR_LICENSES", "Send the hardware key to request a licence at");
            LblLicenseFile.Text = AppModule.Translate("LICENSE_FILE", "Licence file");
            toolTip1.SetToolTip(BtSearchLicenseFile, AppModule.Translate("SEARCH_LICENSE_FILE", "Search licence file"));
            toolTip1.SetToolTip(BtOK, AppModule.Translate("INSTALL_LICENSE_FILE", "Copy the licence file next to the plug-in"));
        }

        private void FrmSetLicense_Load(object sender, EventArgs e)
        {
            LoadTranslations();

            TxtMailForLics.Text = AppModule.MailForLics;

            // Where the key can't be read (no WMI), the reason is shown instead.
            try
            {
                TxtHardwareKey.Text = AppModule.GetHardwareKey();
                if (string.IsNullOrWhiteSpace(TxtHardwareKey.Text))
                    LblMsg.Text = AppModule.Translate("HARDWARE_KEY_NOT_READ", "The hardware key could not be read");
            }
            catch (Exception ex)
            {
                TxtHardwareKey.Text = string.Empty;
                LblMsg.Text = AppModule.Translate("HARDWARE_KEY_NOT_READ", "The hardware key could not be read") + ": " + ex.Message;
            }
        }

        private void BtSearchLicenseFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog()
            {
                Title = AppModule.Translate("SEARCH_LICENSE_FILE", "Search licence file"),
                Filter = AppModule.Translate("LICENSE_FILTER", "Licence files (*.lic)|*.lic"),
                FileName = ""
            };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                TxtLicenseFile.Text = dlg.FileName;
                LblMsg.Text = "";
            }
            dlg.Dispose();
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(TxtLicenseFile.Text))
            {
                LblMsg.Text = AppModule.Translate("LICENSE_FILE_REQUIRED", "You must select the licence file");
                return;
            }
            if (!File.Exists(TxtLicenseFile.Text))
            {
                LblMsg.Text = AppModule.Translate("FILE_NOT_FOUND", "File not found") + ": " + TxtLicenseFile.Text;
                return;
            }

            // The copy replaces any previous licence file; it is checked at the next load.
            try
            {
                File.Copy(TxtLicenseFile.Text, AppModule.AppPath(true) + AppModule.LicenseFile, true);
            }
            catch (Exception ex)
            {
                LblMsg.Text = "Error: " + ex.Message;
                return;
            }

            DialogResult = DialogResult.OK;
        }
    }
}
