/*
 * Edits the fields of a Theme in a dialog: a name, a description, a geometry type and four layer
 * names, each layer with an ACI colour number shown on a swatch label. On Load the labels are
 * translated and the geometry type list is filled first. Then the controls are either copied from
 * MyTheme or reset to empty text and colour 7. Each colour button opens a pick that starts from
 * its own swatch and writes the result back to it. OK runs the checks in order, and only when all
 * of them pass does it write the trimmed texts, the type index and the swatch numbers into MyTheme
 * and set DialogResult to OK.
 */
using Parcels.classes;
using System;
using System.Windows.Forms;

namespace Parcels.forms
{
    /// <summary>
    /// Theme data. With no MyTheme the form creates a new Theme on OK; with one it edits that same
    /// object, so its ThemeId is kept for the UPDATE.
    /// </summary>
    public partial class FrmTheme : Form
    {
        public FrmTheme()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Load handler reads this, so the caller must set it before the form loads to edit a
        /// theme. After a successful OK it holds the saved theme, whether new or edited.
        /// </summary>
        public Theme MyTheme { get; set; } = null;

        /// <summary>
        /// Load Form translations
        /// </summary>
        private void LoadTranslations()
        {
            Text = AppModule.Translate("THEME_DATA", "Theme data");
            toolTip1.SetToolTip(BtOK, AppModule.Translate("SAVE_DATA_THEME", "Save data about the theme"));
            // Labels
            LblThemeName.Text = AppModule.Translate("THEME_NAME", "Theme name");
            LblThemeDescription.Text = AppModule.Translate("THEME_DESCRIPTION", "Theme description");
            LblGeomType.Text = AppModule.Translate("GEOM_TYPE", "Geometry type");
            LblGeomLayer.Text = AppModule.Translate("THEME_GEOMETRY_LAYER", "Theme geometry layer");
            LblGeomLayerLabel.Text = AppModule.Translate("THEME_GEOMETRY_LABEL_LAYER", "Theme geometry labels layer");
            LblResultsLayer.Text = AppModule.Translate("THEME_RESULTS_LAYER", "Results layer");
            LblResultsLayerLabel.Text = AppModule.Translate("THEME_RESULTS_LABEL_LAYER", "Results labels layer");
            lblGeomLayerColour.Text = AppModule.Translate("COLOUR", "Colour");
            lblGeomLayerLabelColour.Text = AppModule.Translate("COLOUR", "Colour");
            lblResultsLayerColour.Text = AppModule.Translate("COLOUR", "Colour");
            lblResultsLayerLabelColour.Text = AppModule.Translate("COLOUR", "Colour");
        }

        /// <summary>
        /// The item index is the theme type: 0 is the placeholder, 1 linear, 2 polygonal,
        /// 3 punctual.
        /// </summary>
        private void LoadGeomTypes()
        {
            CmbGeomType.Items.Clear();
            // The order of these items is stored data: SaveTheme writes SelectedIndex straight
            // into GeomType, so inserting or reordering an item here changes the meaning of every
            // stored type.
            CmbGeomType.Items.Add($"{AppModule.Translate("SELECT", "Select")}...");
            CmbGeomType.Items.Add(AppModule.Translate("LINEAR", "Linear"));
            CmbGeomType.Items.Add(AppModule.Translate("POLYGONAL", "Polygonal"));
            CmbGeomType.Items.Add(AppModule.Translate("PUNCTUAL", "Punctual"));
            CmbGeomType.SelectedIndex = 0;
        }

        /// <summary>
        /// Must run after LoadGeomTypes, because it selects by index among the items that method
        /// adds.
        /// </summary>
        private void PrepareFromTheme()
        {
            TxtThemeName.Text = MyTheme.Name;
            TxtDescription.Text = MyTheme.Description;
            // A type outside 1 to 3 leaves the placeholder selected. For example, GeomType 0 keeps
            // index 0, so SaveTheme refuses the theme until the user picks a type.
            if (MyTheme.GeomType >= 1 && MyTheme.GeomType <= 3)
                CmbGeomType.SelectedIndex = MyTheme.GeomType;
            TxtGeomLayer.Text = MyTheme.GeomLayer;
            TxtGeomLayerLabel.Text = MyTheme.GeomLayerLabel;
            TxtResultsLayer.Text = MyTheme.ResultsLayer;
            TxtResultsLayerLabel.Text = MyTheme.ResultsLayerLabel;
            // SaveTheme and PickColour read these labels back with Convert.ToInt16 on their Text,
            // so each swatch must carry its colour number as its text.
            AppModule.SetACIColor(lblGeomLayerColourRes, MyTheme.GeomLayerColor);
            AppModule.SetACIColor(lblGeomLayerLabelColourRes, MyTheme.GeomLayerLabelColor);
            AppModule.SetACIColor(lblResultsLayerColourRes, MyTheme.ResultsLayerColor);
            AppModule.SetACIColor(lblResultsLayerLabelColourRes, MyTheme.ResultsLayerLabelColor);
        }

        private void ResetForm()
        {
            TxtThemeName.Text = "";
            TxtDescription.Text = "";
            // Index 0 is the placeholder, which SaveTheme rejects, so a new theme always needs an
            // explicit type.
            CmbGeomType.SelectedIndex = 0;
            TxtGeomLayer.Text = "";
            TxtGeomLayerLabel.Text = "";
            TxtResultsLayer.Text = "";
            TxtResultsLayerLabel.Text = "";
            // 7 is the Theme class default colour.
            AppModule.SetACIColor(lblGeomLayerColourRes, 7);
            AppModule.SetACIColor(lblGeomLayerLabelColourRes, 7);
            AppModule.SetACIColor(lblResultsLayerColourRes, 7);
            AppModule.SetACIColor(lblResultsLayerLabelColourRes, 7);
        }

        private void SaveTheme()
        {
            // The checks run in this order, and the first failing one sets LblMsg and returns.
            // MyTheme and DialogResult are left untouched, so the form stays open with the user's
            // input. A name made only of spaces counts as empty.
            if (string.IsNullOrWhiteSpace(TxtThemeName.Text))
            {
                LblMsg.Text = AppModule.Translate("THEME_NAME_REQUIRED", "You must set the name of the theme");
                return;
            }
            // Index 0 is the placeholder and -1 means nothing is selected; both fail here.
            if (CmbGeomType.SelectedIndex <= 0)
            {
                LblMsg.Text = AppModule.Translate("GEOM_TYPE_REQUIRED", "You must set the geometry type");
                return;
            }
            if (string.IsNullOrWhiteSpace(TxtGeomLayer.Text))
            {
                LblMsg.Text = AppModule.Translate("THEME_GEOMETRY_LAYER_REQUIRED", "The layer for the theme geometry is required");
                return;
            }
            if (string.IsNullOrWhiteSpace(TxtGeomLayerLabel.Text))
            {
                LblMsg.Text = AppModule.Translate("THEME_GEOMETRY_LABEL_LAYER_REQUIRED", "The layer for the theme geometry labels is required");
                return;
            }
            if (string.IsNullOrWhiteSpace(TxtResultsLayer.Text))
            {
                LblMsg.Text = AppModule.Translate("THEME_RESULTS_LAYER_REQUIRED", "The layer for the results is required");
                return;
            }
            if (string.IsNullOrWhiteSpace(TxtResultsLayerLabel.Text))
            {
                LblMsg.Text = AppModule.Translate("THEME_RESULTS_LABEL_LAYER_REQUIRED", "The layer for the results labels is required");
                return;
            }
            // A new theme is created only after every check passes; an edited one keeps its ThemeId.
            if (MyTheme == null)
            {
                MyTheme = new Theme();
            }
            MyTheme.Name = TxtThemeName.Text.Trim();
            // Never null: the caller calls Replace on every string.
            MyTheme.Description = TxtDescription.Text.Trim();
            // The index is the type itself: 1 linear, 2 polygonal, 3 punctual.
            MyTheme.GeomType = CmbGeomType.SelectedIndex;
            MyTheme.GeomLayer = TxtGeomLayer.Text.Trim();
            MyTheme.GeomLayerLabel = TxtGeomLayerLabel.Text.Trim();
            MyTheme.ResultsLayer = TxtResultsLayer.Text.Trim();
            MyTheme.ResultsLayerLabel = TxtResultsLayerLabel.Text.Trim();
            // The colours are written after all the text fields. Each swatch text must parse as a
            // 16-bit integer.
            MyTheme.GeomLayerColor = Convert.ToInt16(lblGeomLayerColourRes.Text);
            MyTheme.GeomLayerLabelColor = Convert.ToInt16(lblGeomLayerLabelColourRes.Text);
            MyTheme.ResultsLayerColor = Convert.ToInt16(lblResultsLayerColourRes.Text);
            MyTheme.ResultsLayerLabelColor = Convert.ToInt16(lblResultsLayerLabelColourRes.Text);

            // This is reached only when every check above passed; the caller tests for OK to know
            // that MyTheme was filled.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The pick starts from the colour shown in the swatch.
        /// </summary>
        private void PickColour(Label swatch)
        {
            // The number returned by the pick goes back onto the swatch, where SaveTheme later
            // reads it.
            short colour = AcFunctions.GetAciColor(Convert.ToInt16(swatch.Text));
            AppModule.SetACIColor(swatch, colour);
        }

        #region Controls event handlers
        private void FrmTheme_Load(object sender, EventArgs e)
        {
            // The order matters: the combo must hold its items before PrepareFromTheme or
            // ResetForm sets SelectedIndex.
            LoadTranslations();
            LoadGeomTypes();
            if (MyTheme != null)
            {
                PrepareFromTheme();
            }
            else
            {
                ResetForm();
            }
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            SaveTheme();
        }

        private void BtGeomLayerColour_Click(object sender, EventArgs e)
        {
            // Each colour button is tied to its own swatch label; the other three handlers follow
            // the same pattern.
            PickColour(lblGeomLayerColourRes);
        }

        private void BtGeomLayerLabelColour_Click(object sender, EventArgs e)
        {
            PickColour(lblGeomLayerLabelColourRes);
        }

        private void BtResultsLayerColour_Click(object sender, EventArgs e)
        {
            PickColour(lblResultsLayerColourRes);
        }

        private void BtResultsLayerLabelColour_Click(object sender, EventArgs e)
        {
            PickColour(lblResultsLayerLabelColourRes);
        }

        #endregion
    }
}
