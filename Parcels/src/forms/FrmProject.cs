/*
 * Creates or edits a PlgProject in a dialog. On Load it translates the captions, fills the
 * project-type list from AppModule.AppSettings.ProjectTypes, and then either copies the assigned
 * AProject into the controls or puts defaults in them. The OK button runs SaveProject, which
 * validates the input and writes the controls back into AProject, creating it if it is null. It
 * then sets DialogResult to OK. AProject must be assigned before the form loads for editing; after
 * a successful OK it holds the saved project.
 */
using Parcels.classes;
using System;
using System.Windows.Forms;

namespace Parcels.forms
{
    public partial class FrmProject : Form
    {
        /// <summary>
        /// Null until a caller assigns a project or SaveProject creates one; Load uses null to
        /// choose between ResetForm and PrepareFromProject.
        /// </summary>
        private PlgProject _aProject = null;

        public string ProjectType { get; set; } = string.Empty;

        public FrmProject()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read during Load, so it must be set before Show/ShowDialog to open an existing project;
        /// after OK it may be a new instance created by SaveProject.
        /// </summary>
        public PlgProject AProject
        {
            get { return _aProject; }
            set { _aProject = value; }
        }

        /// <summary>
        /// Load Form translations
        /// </summary>
        private void LoadTranslations()
        {
            Text = AppModule.Translate("PROJECT_DATA", "Project data");
            toolTip1.SetToolTip(BtOK, AppModule.Translate("SAVE_DATA_PROJECT", "Save data about the project"));
            // Labels
            LblProjectType.Text = AppModule.Translate("PROJECT_TYPE", "Project type");
            LblProjectName.Text = AppModule.Translate("PROJECT_NAME", "Project name");
            LblProjectDescription.Text = AppModule.Translate("PROJECT_DESCRIPTION", "Project description");
            LblAuthor.Text = AppModule.Translate("PROJECT_AUTHOR", "Project Author");
            LblCity.Text = AppModule.Translate("CITY", "Affected populations");
            LblScaleFactor.Text = AppModule.Translate("GEOM_SCALE", "Scale factor (1:??)");
            LblDateCreated.Text = AppModule.Translate("DATE_CREATED", "Date creation");
            LblDateUpdated.Text = AppModule.Translate("DATE_UPDATED", "Date updated");
            LblLayerOriginalGeometry.Text = AppModule.Translate("ORIGINAL_GEOMETRY_LAYER", "Original geometry layer");
            LblLayerOriginalLabels.Text = AppModule.Translate("ORIGINAL_GEOMETRY_LABEL_LAYER", "Original geometry labels layer");
            lblHeightText.Text = AppModule.Translate("HEIGHT_LABELS", "Text height for labels");
            lblColorOriginalGeometry.Text = AppModule.Translate("COLOUR", "Colour");
            lblOriginalLabelsColour.Text = AppModule.Translate("COLOUR", "Colour");
        }

        /// <summary>
        /// Item 0 is a plain placeholder string, not a ProjectType, so the match loop starts at 1
        /// and SaveProject treats index 0 as "nothing chosen". Example: two configured types give
        /// three items; if AProject.ProjectType equals the second TransCode, index 2 is selected;
        /// with no match the placeholder stays selected.
        /// </summary>
        private void LoadProjectTypes()
        {
            CmbProjectType.Items.Clear();
            CmbProjectType.Items.Add($"{AppModule.Translate("SELECT", "Select")}...");
            // ProjectTypes
            foreach (string type in AppModule.AppSettings.ProjectTypes)
            {
                ProjectType aProjectType = new ProjectType
                {
                    TransCode = type
                };
                CmbProjectType.Items.Add(aProjectType);
            }
            CmbProjectType.SelectedIndex = 0;
            if (AProject != null)
            {
                for (int i = 1; i < CmbProjectType.Items.Count; i++)
                {
                    ProjectType ptype = CmbProjectType.Items[i] as ProjectType;
                    if (ptype != null)
                    {
                        if (ptype.TransCode == AProject.ProjectType)
                        {
                            CmbProjectType.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The checks run in order; the first failure writes its message to LblMsg and returns
        /// before AProject is created or changed, and DialogResult stays unset.
        /// </summary>
        private void SaveProject()
        {
            if (CmbProjectType.SelectedIndex <= 0)
            {
                LblMsg.Text = AppModule.Translate("PROJECT_TYPE_REQUIRED", "You must set the type of project");
                return;
            }
            if (string.IsNullOrWhiteSpace(TxtProjectName.Text))
            {
                LblMsg.Text = AppModule.Translate("PROJECT_NAME_REQUIRED", "You must set the name of project");
                return;
            }
            if (string.IsNullOrWhiteSpace(TxtAuthor.Text))
            {
                LblMsg.Text = AppModule.Translate("PROJECT_AUTHOR_REQUIRED", "You must establish the name of the author or responsible for the project");
                return;
            }
            if (string.IsNullOrWhiteSpace(TxtOriginalGeometry.Text))
            {
                LblMsg.Text = AppModule.Translate("ORIGINAL_GEOMETRY_LAYER_REQUIRED", "The layer for the original geometry is required");
                return;
            }
            if (string.IsNullOrWhiteSpace(TxtOriginalLabels.Text))
            {
                LblMsg.Text = AppModule.Translate("ORIGINAL_GEOMETRY_LABEL_LAYER_REQUIRED", "The layer for the original geometry labels is required");
                return;
            }
            // The key handler only filters key presses, so the box may be empty or hold a lone
            // separator; it is checked before the project is touched.
            if (!double.TryParse(TxtScaleFactor.Text.Trim(), out double scaleFactor))
            {
                LblMsg.Text = AppModule.Translate("GEOM_SCALE_REQUIRED", "The scale factor must be a number");
                return;
            }
            // Created only after all checks pass, so a rejected save never leaves a half-filled
            // new project behind.
            if (AProject == null)
            {
                AProject = new PlgProject();
            }
            // The dates are written only when their boxes are empty, which after ResetForm means a
            // new project; an edited project arrives with both boxes filled by PrepareFromProject,
            // so its stored dates are not replaced here.
            if (string.IsNullOrWhiteSpace(txtDateCreated.Text))
            {
                txtDateCreated.Text = DateTime.Now.ToString();
                AProject.DateCreated = DateTime.Now;
            }
            if (string.IsNullOrWhiteSpace(TxtDateUpdated.Text))
            {
                TxtDateUpdated.Text = DateTime.Now.ToString();
                AProject.DateUpdated = DateTime.Now;
            }
            AProject.Author = TxtAuthor.Text.Trim();
            AProject.City = TxtCity.Text.Trim();
            AProject.ScaleFactor = scaleFactor;
            AProject.Description = TxtDescription.Text.Trim();
            AProject.ProjectName = TxtProjectName.Text.Trim();
            // A SelectedIndex above 0 means the selected item is one of the ProjectType objects
            // added in LoadProjectTypes, so the cast matches.
            AProject.ProjectType = ((ProjectType)CmbProjectType.SelectedItem).TransCode;
            AProject.LayerOriginalGeometry = TxtOriginalGeometry.Text.Trim();
            AProject.LayerOriginalLabels = TxtOriginalLabels.Text.Trim();
            AProject.HeightTextsLabels = System.Convert.ToDouble(UpDnHeightLabels.Value);
            // The colour numbers are read back from the result labels' text, so these lines depend
            // on that text being what AppModule.SetACIColor left there; Convert.ToInt16 throws for
            // non-numeric text.
            AProject.LayerOriginalGeometryACIColor = Convert.ToInt16(this.lblOriginalGeometryColourRes.Text);
            AProject.LayerOriginalLabelsACIColor = Convert.ToInt16(this.lblOriginalLabelsColourRes.Text);

            // Setting DialogResult on a form shown with ShowDialog closes it and returns OK to the
            // caller.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Dates are shown as short dates. The type loop starts at 0, but the placeholder is a
        /// string, so `as` yields null and the loop skips it.
        /// </summary>
        private void PrepareFromProject()
        {
            TxtAuthor.Text = AProject.Author;
            txtDateCreated.Text = AProject.DateCreated.ToShortDateString();
            TxtDateUpdated.Text = AProject.DateUpdated.ToShortDateString();
            TxtDescription.Text = AProject.Description;
            TxtProjectName.Text = AProject.ProjectName;
            TxtCity.Text = AProject.City;
            TxtScaleFactor.Text = AProject.ScaleFactor.ToString();
            CmbProjectType.SelectedIndex = 0;
            for (int i = 0; i < CmbProjectType.Items.Count; i++)
            {
                ProjectType ptype = CmbProjectType.Items[i] as ProjectType;
                if (ptype != null)
                {
                    if (ptype.TransCode == AProject.ProjectType)
                    {
                        CmbProjectType.SelectedIndex = i;
                        break;
                    }
                }
            }
            TxtOriginalGeometry.Text = AProject.LayerOriginalGeometry;
            TxtOriginalLabels.Text = AProject.LayerOriginalLabels;
            // NumericUpDown throws ArgumentOutOfRangeException if the stored height is below the
            // designer Minimum of 0.1 or above the default Maximum of 100.
            this.UpDnHeightLabels.Value = Convert.ToDecimal(AProject.HeightTextsLabels);
            AppModule.SetACIColor(lblOriginalGeometryColourRes, AProject.LayerOriginalGeometryACIColor);
            AppModule.SetACIColor(lblOriginalLabelsColourRes, AProject.LayerOriginalLabelsACIColor);
        }

        /// <summary>
        /// Defaults for a new project: no type, scale "1", layers BASE_GEOMETRY and BASE_LABELS,
        /// label height 2.5, and ACI colour 7 for both layers.
        /// </summary>
        private void ResetForm()
        {
            CmbProjectType.SelectedIndex = 0;
            TxtAuthor.Text = "";
            txtDateCreated.Text = "";
            TxtDateUpdated.Text = "";
            TxtDescription.Text = "";
            TxtProjectName.Text = "";
            TxtCity.Text = "";
            TxtScaleFactor.Text = "1";
            TxtOriginalLabels.Text = "BASE_LABELS";
            TxtOriginalGeometry.Text = "BASE_GEOMETRY";
            this.UpDnHeightLabels.Value = Convert.ToDecimal(2.5);
            AppModule.SetACIColor(lblOriginalGeometryColourRes, 7);
            AppModule.SetACIColor(lblOriginalLabelsColourRes, 7);
        }

        #region Controls event handlers
        /// <summary>
        /// LoadProjectTypes must run before PrepareFromProject or ResetForm, because both set
        /// CmbProjectType.SelectedIndex, which needs the items to be present.
        /// </summary>
        private void FrmProject_Load(object sender, EventArgs e)
        {
            LoadTranslations();
            LoadProjectTypes();
            if (AProject != null)
            {
                PrepareFromProject();
            }
            else
            {
                ResetForm();
            }
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            SaveProject();
        }

        /// <summary>
        /// AppModule.OnlyNumbers decides whether the key is swallowed and may rewrite the text
        /// through the ref argument. When it does, the new text is applied and the caret moved to
        /// the end, so typing continues after it.
        /// </summary>
        private void TxtScaleFactor_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox aTextBox = sender as TextBox;
            string newText = aTextBox.Text, oldText = aTextBox.Text;
            e.Handled = AppModule.OnlyNumbers(e.KeyChar.ToString(), true, ref newText);
            if (newText != oldText)
            {
                aTextBox.Text = newText;
                aTextBox.SelectionStart = aTextBox.Text.Length;
            }
        }

        #endregion

        /// <summary>
        /// The picker starts from the colour stored in AProject, or from 7 for a new project, not
        /// from the colour shown in the label. The chosen value only goes into the label; it
        /// reaches the project when SaveProject reads the label on OK.
        /// </summary>
        private void BtOriginalGeometry_Click(object sender, EventArgs e)
        {
            if (AProject != null)
            {
                short ACIColor = AcFunctions.GetAciColor(AProject.LayerOriginalGeometryACIColor);
                AppModule.SetACIColor(lblOriginalGeometryColourRes, ACIColor);
            }
            else
            {
                short colour = AcFunctions.GetAciColor(7);
                AppModule.SetACIColor(lblOriginalGeometryColourRes, colour);
            }
        }

        /// <summary>
        /// Same flow as BtOriginalGeometry_Click, for the labels layer colour and its result label.
        /// </summary>
        private void BtOriginalLayers_Click(object sender, EventArgs e)
        {
            if (AProject != null)
            {
                AppModule.SetACIColor(lblOriginalLabelsColourRes, AcFunctions.GetAciColor(AProject.LayerOriginalLabelsACIColor));
            }
            else
            {
                AppModule.SetACIColor(lblOriginalLabelsColourRes, AcFunctions.GetAciColor(7));
            }
        }
    }
}
