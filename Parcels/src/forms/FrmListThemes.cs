/*
 * Lets the user choose one theme of the project. On load it reads the THEMES table through
 * AppModule.db, turns each record into a Theme with Theme.FromRecord and adds the objects to the
 * list box. OK publishes the selection through SelectedTheme and closes the form only when an item
 * is selected.
 */
using Parcels.classes;
using System;
using System.Data.Common;
using System.Windows.Forms;

namespace Parcels.forms
{
    /// <summary>
    /// Lists the themes of the current project; on OK SelectedTheme holds the chosen one with every
    /// column of THEMES, read as CtrlThemes.LoadThemes reads them.
    /// </summary>
    public partial class FrmListThemes : Form
    {
        public FrmListThemes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays null until OK is pressed with a theme selected.
        /// </summary>
        public Theme SelectedTheme { get; set; } = null;

        private void LoadTranslations()
        {
            Text = AppModule.Translate("THEMES_FROM_PROJECT", "Themes from project");
            LblThemes.Text = AppModule.Translate("SELECT_THEME", "Select the theme");
        }

        private void LoadThemes()
        {
            LstThemes.Items.Clear();

            int opResult = 0;
            string msgError = string.Empty;
            string strQuery = "SELECT THEME_ID, THEME_NAME, DESCRIPTION, GEOM_TYPE, LAYER_GEOMETRY_NAME, LAYER_GEOMETRY_COLOR, LAYER_LABELS_NAME, LAYER_LABELS_COLOR, LAYER_RESULTS_NAME, " +
                "LAYER_RESULTS_COLOR, LAYER_RESULTS_LABELS_NAME, LAYER_RESULTS_LABELS_COLOR FROM THEMES ORDER BY THEME_NAME";

            // The status comes back through opResult. The code treats -1 as a failure, with the
            // text in msgError, and 0 as an empty result.
            DbDataReader dr = AppModule.db.GetReader(strQuery, ref opResult, ref msgError);

            if (opResult == -1)
            {
                LblMsg.Text = "Error: " + msgError;
                return;
            }
            // There is no return here, so the loop below reads nothing and the reader is still
            // closed.
            if (opResult == 0)
            {
                LblMsg.Text = AppModule.Translate("NO_THEMES_IN_PROJECT", "No themes for this project");
            }

            while (dr.Read())
            {
                Theme th = Theme.FromRecord(dr);

                LstThemes.Items.Add(th);
            }
            dr.Close();
        }

        private void FrmListThemes_Load(object sender, EventArgs e)
        {
            LoadTranslations();

            try
            {
                LoadThemes();
            }
            catch (Exception ex)
            {
                LblMsg.Text = "Error: " + ex.Message;
            }
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            // The as cast gives null when nothing is selected, which the next check catches.
            Theme th = LstThemes.SelectedItem as Theme;

            if (th == null)
            {
                LblMsg.Text = AppModule.Translate("THEME_REQUIRED", "You must select a theme");
                return;
            }

            SelectedTheme = th;
            DialogResult = DialogResult.OK;
        }
    }
}
