using Parcels.classes;
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Parcels.forms
{
    /// <summary>
    /// Splash shown after a good licence check. It closes itself after NSecs ticks of a timer of
    /// Timer_interval milliseconds, or earlier with OK.
    /// </summary>
    public partial class FrmSplash : Form
    {
        private int _ticks = 0;

        public FrmSplash()
        {
            InitializeComponent();
        }

        public int NSecs { get; set; } = 5;

        public int Timer_interval { get; set; } = 1000;

        public bool Timer_enabled { get; set; } = true;

        private void LoadTranslations()
        {
            Text = AppModule.AppName;
            LblLoading.Text = AppModule.Translate("LOADING", "Loading") + "...";
        }

        private void FrmSplash_Load(object sender, EventArgs e)
        {
            LoadTranslations();

            LblProduct.Text = AppModule.AppName;
            LblVersion.Text = AppModule.Translate("VERSION", "Version") + " " + Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // The timer starts only here, so the count begins when the splash is shown.
            _ticks = 0;
            TmrSplash.Interval = Timer_interval;
            TmrSplash.Enabled = Timer_enabled;
        }

        private void TmrSplash_Tick(object sender, EventArgs e)
        {
            _ticks++;
            if (_ticks >= NSecs)
            {
                TmrSplash.Enabled = false;
                Close();
            }
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            TmrSplash.Enabled = false;
            DialogResult = DialogResult.OK;
        }
    }
}
