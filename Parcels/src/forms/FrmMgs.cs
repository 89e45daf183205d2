using Parcels.classes;
using System;
using System.Windows.Forms;

namespace Parcels.forms
{
    /// <summary>
    /// Read-only message window: Caption in the title bar, Intro above, Message in a scrollable
    /// box. The caller passes texts already translated.
    /// </summary>
    public partial class FrmMgs : Form
    {
        public FrmMgs()
        {
            InitializeComponent();
        }

        public string Caption { get; set; } = string.Empty;

        public string Intro { get; set; } = string.Empty;

        public string Message { get; set; } = string.Empty;

        private void LoadTranslations()
        {
            Text = AppModule.Translate("MESSAGE", "Message");
        }

        private void FrmMgs_Load(object sender, EventArgs e)
        {
            LoadTranslations();

            // A given Caption replaces the default title.
            if (!string.IsNullOrWhiteSpace(Caption))
                Text = Caption;

            LblIntro.Text = Intro;
            TxtMessage.Text = Message;
            TxtMessage.SelectionStart = 0;
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
