/*
 * Dialog that edits the program's saved settings: translation file, project types, and the name
 * and ACI colour of the remark, interference and temporary layers. On Load it fills the controls
 * from AppModule.AppSettings and the languages folder. The edits stay only in the controls until
 * OK. BtOK_Click validates them, builds a new Settings object, writes it as indented JSON to the
 * config file and then replaces AppModule.AppSettings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Parcels.classes;
using Newtonsoft.Json;

namespace Parcels.forms
{
    /// <summary>
    /// Modal configuration form; the caller can check DialogResult.OK to know that new settings
    /// were saved.
    /// </summary>
    public class FrmConfig : Form
    {
        /// <summary>
        /// The constructor only builds and wires the controls; settings data is loaded later by the
        /// Load handler.
        /// </summary>
        public FrmConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets captions through AppModule.Translate, which is passed both a key and a fallback
        /// text; the three colour labels share one key.
        /// </summary>
        private void LoadTranslations()
        {
            Text = AppModule.Translate("CONFIG_PROGRAM", "Program configuration");
            LblTransFile.Text = AppModule.Translate("TRANS_FILE", "Main translations archive");
            LblProjectTypes.Text = AppModule.Translate("PROJECT_TYPES", "Project types");
            LblLayerRemarks.Text = AppModule.Translate("REMARK_LAYER", "Remarks layer");
            LblInterferencesLayer.Text = AppModule.Translate("INTERFERENCES_LAYER", "Interferences layer");
            LblTempLayer.Text = AppModule.Translate("TEMP_LAYER", "Temporal layer");
            LblColorRemarkLayer.Text = AppModule.Translate("COLOUR", "Colour");
            LblInterferencesColor.Text = AppModule.Translate("COLOUR", "Colour");
            LblTempLayerColor.Text = AppModule.Translate("COLOUR", "Colour");
        }

        /// <summary>
        /// Lists the *.trn file names from the languages folder under the application path and
        /// preselects the one whose name matches AppSettings.FileLanguage ignoring case, for
        /// example "english.trn" matches "English.TRN"; with no match the selection stays -1, which
        /// BtOK_Click rejects.
        /// </summary>
        private void LoadTransFiles()
        {
            CmbTransFiles.Items.Clear();

            string search = AppModule.AppPath(true) + @"languages"; //Nombre del directorio sobre el cual se buscara
            string pattern = "*.trn";
            // Backslashes in the search path are turned into forward slashes before the directory
            // is read.
            string[] files = Directory.GetFiles(search.Replace('\\', '/'), pattern);

            foreach (string file in files)
            {
                // Only the file name is stored, so FileLanguage is saved without a folder.
                CmbTransFiles.Items.Add(Path.GetFileName(file));
            }

            for (int i = 0; i < CmbTransFiles.Items.Count; i++)
            {
                if (CmbTransFiles.Items[i].ToString().Equals(AppModule.AppSettings.FileLanguage, StringComparison.CurrentCultureIgnoreCase))
                {
                    CmbTransFiles.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Refills the list from the stored project types, keeping their order; previous items are
        /// cleared so the list holds no duplicates from an earlier load.
        /// </summary>
        private void LoadProjectTypes()
        {
            LstProjectTypes.Items.Clear();
            
            foreach (string projectType in AppModule.AppSettings.ProjectTypes)
            {
                LstProjectTypes.Items.Add(projectType);
            }
        }

        /// <summary>
        /// Runs once when the form loads; each text box and colour label is filled from the current
        /// AppSettings.
        /// </summary>
        private void FrmConfig_Load(object sender, EventArgs e)
        {
            LoadTranslations();
            LoadTransFiles();
            LoadProjectTypes();

            TxtRemarkLayer.Text = AppModule.AppSettings.RemarkLayer;
            // BtOK_Click later parses each colour label's Text with Convert.ToInt16, so these
            // labels carry the colour number that gets saved.
            AppModule.SetACIColor(LblColorRemarkLayerRes, AppModule.AppSettings.ACIRemarkColor);

            txtInterferencesLayer.Text = AppModule.AppSettings.InterferencesLayer;
            AppModule.SetACIColor(LblInterferencesColorRes, AppModule.AppSettings.ACIInterferencesColor);

            TxtTempLayer.Text = AppModule.AppSettings.TempLayer;
            AppModule.SetACIColor(LblTempLayerColorRes, AppModule.AppSettings.ACITempLayerColor);
        }

        /// <summary>
        /// Copies the selected type into the edit box; a selection of -1 (none, or after items
        /// change) empties the box.
        /// </summary>
        private void LstProjectTypes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (LstProjectTypes.SelectedIndex < 0)
            {
                txtProjectTypes.Text = string.Empty;
            }
            else
            {
                txtProjectTypes.Text = LstProjectTypes.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Linear scan returning the index of the first item equal to projectType under
        /// culture-aware case-insensitive comparison, or -1; with items "Urban" and "Rural",
        /// "rural" gives 1.
        /// </summary>
        private int ExistProjectType(string projectType)
        {
            for (var i = 0; i < LstProjectTypes.Items.Count; i++)
            {
                if (LstProjectTypes.Items[i].ToString().Equals(projectType, StringComparison.CurrentCultureIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Blank or whitespace text is ignored, and a type already present in any letter case is
        /// not added twice.
        /// </summary>
        private void BtAddProjectType_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtProjectTypes.Text))
            {
                if (ExistProjectType(txtProjectTypes.Text) == -1)
                {
                    int i = LstProjectTypes.Items.Add(txtProjectTypes.Text);
                    // Selecting the new item raises SelectedIndexChanged, which writes the item's
                    // text back into the edit box.
                    LstProjectTypes.SelectedIndex = i;
                }
            }
        }

        /// <summary>
        /// Removes the item matching the edit box text ignoring case, which need not be the
        /// selected item; text with no match does nothing.
        /// </summary>
        private void BtRemoveProjectType_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtProjectTypes.Text))
            {
                int i = ExistProjectType(txtProjectTypes.Text);
                if (i >= 0)
                {
                    LstProjectTypes.Items.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Shows the number returned by AcFunctions.GetAciColor for the stored remark colour in the
        /// label; AppSettings is not changed until OK.
        /// </summary>
        private void BtColorRemarkLayer_Click(object sender, EventArgs e)
        {
            short colourNumber = AcFunctions.GetAciColor(AppModule.AppSettings.ACIRemarkColor);
            AppModule.SetACIColor(LblColorRemarkLayerRes, colourNumber);
        }

        /// <summary>
        /// Same flow as the remark colour button, for the interference layer colour.
        /// </summary>
        private void BtInterferencesColor_Click(object sender, EventArgs e)
        {
            short colourNumber = AcFunctions.GetAciColor(AppModule.AppSettings.ACIInterferencesColor);
            AppModule.SetACIColor(LblInterferencesColorRes, colourNumber);
        }

        /// <summary>
        /// Same flow, for the temporary layer colour.
        /// </summary>
        private void BtLblTempLayerColor_Click(object sender, EventArgs e)
        {
            short colourNumber = AcFunctions.GetAciColor(AppModule.AppSettings.ACITempLayerColor);
            AppModule.SetACIColor(LblTempLayerColorRes, colourNumber);
        }

        /// <summary>
        /// Checks run in this order, and only the first failure is shown in LblMsg while the dialog
        /// stays open; DialogResult is set only when all pass.
        /// </summary>
        private void BtOK_Click(object sender, EventArgs e)
        {
            if (CmbTransFiles.SelectedIndex == -1)
            {
                LblMsg.Text = AppModule.Translate("TRANS_FILE_REQUIRED", "The translation file is required");
            }
            else if (LstProjectTypes.Items.Count == 0)
            {
                LblMsg.Text = AppModule.Translate("LEAST_ONE_PROJECT_TYPE", "There must be at least one type of project");
            }
            else if (string.IsNullOrWhiteSpace(TxtRemarkLayer.Text))
            {
                LblMsg.Text = AppModule.Translate("REMARK_LAYER_REQUIRED", "The remark layer is required");
            }
            else if (string.IsNullOrWhiteSpace(txtInterferencesLayer.Text))
            {
                LblMsg.Text = AppModule.Translate("INTERFERENCE_LAYER_REQUIRED", "The interference layer is required");
            }
            else if (string.IsNullOrWhiteSpace(TxtTempLayer.Text))
            {
                LblMsg.Text = AppModule.Translate("TEMP_LAYER_REQUIRED", "The temp layer is required");
            }
            else
            {
                // FileLanguage takes the combo text, which is the chosen .trn file name.
                Settings settings = new Settings
                {
                    ACIInterferencesColor = Convert.ToInt16(LblInterferencesColorRes.Text),
                    ACIRemarkColor = Convert.ToInt16(LblColorRemarkLayerRes.Text),
                    ACITempLayerColor = Convert.ToInt16(LblTempLayerColorRes.Text),
                    FileLanguage = CmbTransFiles.Text,
                    InterferencesLayer = txtInterferencesLayer.Text,
                    MailLic = "licensing@vendor.example",
                    RemarkLayer = TxtRemarkLayer.Text,
                    TempLayer = TxtTempLayer.Text,
                };

                for (var i = 0; i < LstProjectTypes.Items.Count; i++)
                {
                    // Types are copied in list order through AddProjectType.
                    settings.AddProjectType(LstProjectTypes.Items[i].ToString());
                }

                // TERRITORY is appended when absent, so it is kept in the saved list even if the
                // user removed it.
                if (!settings.ProjectTypes.Contains("TERRITORY"))
                {
                    settings.ProjectTypes.Add("TERRITORY");
                }

                // The existing config file is deleted before the new JSON is written to the same
                // path.
                string prefSettings = AppModule.AppPath(true) + AppModule.cfgFile;
                if (File.Exists(prefSettings))
                {
                    File.Delete(prefSettings);
                }

                var json = JsonConvert.SerializeObject(settings, Formatting.Indented);
                File.WriteAllText(prefSettings, json);
                // AppSettings is replaced only after the file write returns, so if writing throws,
                // the program keeps its previous settings.
                AppModule.AppSettings = settings;

                // Setting DialogResult closes a modal form and reports success to the caller.
                DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer-created components only on explicit disposal, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmConfig));
            this.panel1 = new Panel();
            this.LblMsg = new Label();
            this.BtOK = new Button();
            this.CmbTransFiles = new ComboBox();
            this.LblTransFile = new Label();
            this.LblProjectTypes = new Label();
            this.LblColorRemarkLayer = new Label();
            this.TxtRemarkLayer = new TextBox();
            this.LblLayerRemarks = new Label();
            this.panel2 = new Panel();
            this.LblColorRemarkLayerRes = new Label();
            this.BtColorRemarkLayer = new Button();
            this.LblInterferencesColor = new Label();
            this.txtInterferencesLayer = new TextBox();
            this.LblInterferencesLayer = new Label();
            this.panel3 = new Panel();
            this.LblInterferencesColorRes = new Label();
            this.BtInterferencesColor = new Button();
            this.panel4 = new Panel();
            this.LblTempLayerColorRes = new Label();
            this.BtLblTempLayerColor = new Button();
            this.LblTempLayerColor = new Label();
            this.TxtTempLayer = new TextBox();
            this.LblTempLayer = new Label();
            this.LstProjectTypes = new ListBox();
            this.txtProjectTypes = new TextBox();
            this.BtAddProjectType = new Button();
            this.BtRemoveProjectType = new Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblMsg);
            this.panel1.Controls.Add(this.BtOK);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 322);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(355, 39);
            this.panel1.TabIndex = 2;
            // 
            // LblMsg
            // 
            this.LblMsg.AutoEllipsis = true;
            this.LblMsg.Dock = DockStyle.Fill;
            this.LblMsg.Location = new System.Drawing.Point(0, 0);
            this.LblMsg.Name = "LblMsg";
            this.LblMsg.Size = new System.Drawing.Size(285, 39);
            this.LblMsg.TabIndex = 4;
            this.LblMsg.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // BtOK
            // 
            this.BtOK.Dock = DockStyle.Right;
            this.BtOK.FlatAppearance.BorderSize = 0;
            this.BtOK.FlatStyle = FlatStyle.Flat;
            this.BtOK.Image = (Image)resources.GetObject("BtOK.Image");
            this.BtOK.Location = new System.Drawing.Point(285, 0);
            this.BtOK.Name = "BtOK";
            this.BtOK.Size = new System.Drawing.Size(70, 39);
            this.BtOK.TabIndex = 17;
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // CmbTransFiles
            // 
            this.CmbTransFiles.DropDownStyle = ComboBoxStyle.DropDownList;
            this.CmbTransFiles.FormattingEnabled = true;
            this.CmbTransFiles.Location = new System.Drawing.Point(15, 34);
            this.CmbTransFiles.Name = "CmbTransFiles";
            this.CmbTransFiles.Size = new System.Drawing.Size(250, 21);
            this.CmbTransFiles.TabIndex = 11;
            // 
            // LblTransFile
            // 
            this.LblTransFile.AutoEllipsis = true;
            this.LblTransFile.Location = new System.Drawing.Point(12, 9);
            this.LblTransFile.Name = "LblTransFile";
            this.LblTransFile.Size = new System.Drawing.Size(253, 22);
            this.LblTransFile.TabIndex = 12;
            this.LblTransFile.Text = "Translations file";
            this.LblTransFile.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LblProjectTypes
            // 
            this.LblProjectTypes.AutoEllipsis = true;
            this.LblProjectTypes.Location = new System.Drawing.Point(12, 58);
            this.LblProjectTypes.Name = "LblProjectTypes";
            this.LblProjectTypes.Size = new System.Drawing.Size(253, 22);
            this.LblProjectTypes.TabIndex = 14;
            this.LblProjectTypes.Text = "Project types";
            this.LblProjectTypes.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LblColorRemarkLayer
            // 
            this.LblColorRemarkLayer.AutoEllipsis = true;
            this.LblColorRemarkLayer.Location = new System.Drawing.Point(225, 197);
            this.LblColorRemarkLayer.Name = "LblColorRemarkLayer";
            this.LblColorRemarkLayer.Size = new System.Drawing.Size(48, 22);
            this.LblColorRemarkLayer.TabIndex = 39;
            this.LblColorRemarkLayer.Text = "Colour";
            this.LblColorRemarkLayer.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TxtRemarkLayer
            // 
            this.TxtRemarkLayer.Location = new System.Drawing.Point(15, 199);
            this.TxtRemarkLayer.MaxLength = 64;
            this.TxtRemarkLayer.Name = "TxtRemarkLayer";
            this.TxtRemarkLayer.Size = new System.Drawing.Size(200, 20);
            this.TxtRemarkLayer.TabIndex = 37;
            // 
            // LblLayerRemarks
            // 
            this.LblLayerRemarks.AutoEllipsis = true;
            this.LblLayerRemarks.Location = new System.Drawing.Point(12, 174);
            this.LblLayerRemarks.Name = "LblLayerRemarks";
            this.LblLayerRemarks.Size = new System.Drawing.Size(323, 22);
            this.LblLayerRemarks.TabIndex = 38;
            this.LblLayerRemarks.Text = "Remark layer";
            this.LblLayerRemarks.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.LblColorRemarkLayerRes);
            this.panel2.Controls.Add(this.BtColorRemarkLayer);
            this.panel2.Location = new System.Drawing.Point(282, 199);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(53, 20);
            this.panel2.TabIndex = 40;
            // 
            // LblColorRemarkLayerRes
            // 
            this.LblColorRemarkLayerRes.AutoEllipsis = true;
            this.LblColorRemarkLayerRes.BorderStyle = BorderStyle.FixedSingle;
            this.LblColorRemarkLayerRes.Dock = DockStyle.Fill;
            this.LblColorRemarkLayerRes.Location = new System.Drawing.Point(0, 0);
            this.LblColorRemarkLayerRes.Name = "LblColorRemarkLayerRes";
            this.LblColorRemarkLayerRes.Size = new System.Drawing.Size(26, 20);
            this.LblColorRemarkLayerRes.TabIndex = 2;
            // 
            // BtColorRemarkLayer
            // 
            this.BtColorRemarkLayer.BackgroundImage = (Image)resources.GetObject("BtColorRemarkLayer.BackgroundImage");
            this.BtColorRemarkLayer.BackgroundImageLayout = ImageLayout.Center;
            this.BtColorRemarkLayer.Dock = DockStyle.Right;
            this.BtColorRemarkLayer.FlatStyle = FlatStyle.Flat;
            this.BtColorRemarkLayer.Location = new System.Drawing.Point(26, 0);
            this.BtColorRemarkLayer.Name = "BtColorRemarkLayer";
            this.BtColorRemarkLayer.Size = new System.Drawing.Size(27, 20);
            this.BtColorRemarkLayer.TabIndex = 11;
            this.BtColorRemarkLayer.UseVisualStyleBackColor = true;
            this.BtColorRemarkLayer.Click += new System.EventHandler(this.BtColorRemarkLayer_Click);
            // 
            // LblInterferencesColor
            // 
            this.LblInterferencesColor.AutoEllipsis = true;
            this.LblInterferencesColor.Location = new System.Drawing.Point(225, 245);
            this.LblInterferencesColor.Name = "LblInterferencesColor";
            this.LblInterferencesColor.Size = new System.Drawing.Size(48, 22);
            this.LblInterferencesColor.TabIndex = 43;
            this.LblInterferencesColor.Text = "Colour";
            this.LblInterferencesColor.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtInterferencesLayer
            // 
            this.txtInterferencesLayer.Location = new System.Drawing.Point(15, 247);
            this.txtInterferencesLayer.MaxLength = 64;
            this.txtInterferencesLayer.Name = "txtInterferencesLayer";
            this.txtInterferencesLayer.Size = new System.Drawing.Size(200, 20);
            this.txtInterferencesLayer.TabIndex = 41;
            // 
            // LblInterferencesLayer
            // 
            this.LblInterferencesLayer.AutoEllipsis = true;
            this.LblInterferencesLayer.Location = new System.Drawing.Point(12, 222);
            this.LblInterferencesLayer.Name = "LblInterferencesLayer";
            this.LblInterferencesLayer.Size = new System.Drawing.Size(323, 22);
            this.LblInterferencesLayer.TabIndex = 42;
            this.LblInterferencesLayer.Text = "Interferences layer";
            this.LblInterferencesLayer.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.LblInterferencesColorRes);
            this.panel3.Controls.Add(this.BtInterferencesColor);
            this.panel3.Location = new System.Drawing.Point(282, 247);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(53, 20);
            this.panel3.TabIndex = 44;
            // 
            // LblInterferencesColorRes
            // 
            this.LblInterferencesColorRes.AutoEllipsis = true;
            this.LblInterferencesColorRes.BorderStyle = BorderStyle.FixedSingle;
            this.LblInterferencesColorRes.Dock = DockStyle.Fill;
            this.LblInterferencesColorRes.Location = new System.Drawing.Point(0, 0);
            this.LblInterferencesColorRes.Name = "LblInterferencesColorRes";
            this.LblInterferencesColorRes.Size = new System.Drawing.Size(26, 20);
            this.LblInterferencesColorRes.TabIndex = 2;
            // 
            // BtInterferencesColor
            // 
            this.BtInterferencesColor.BackgroundImage = (Image)resources.GetObject("BtInterferencesColor.BackgroundImage");
            this.BtInterferencesColor.BackgroundImageLayout = ImageLayout.Center;
            this.BtInterferencesColor.Dock = DockStyle.Right;
            this.BtInterferencesColor.FlatStyle = FlatStyle.Flat;
            this.BtInterferencesColor.Location = new System.Drawing.Point(26, 0);
            this.BtInterferencesColor.Name = "BtInterferencesColor";
            this.BtInterferencesColor.Size = new System.Drawing.Size(27, 20);
            this.BtInterferencesColor.TabIndex = 11;
            this.BtInterferencesColor.UseVisualStyleBackColor = true;
            this.BtInterferencesColor.Click += new System.EventHandler(this.BtInterferencesColor_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.LblTempLayerColorRes);
            this.panel4.Controls.Add(this.BtLblTempLayerColor);
            this.panel4.Location = new System.Drawing.Point(282, 295);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(53, 20);
            this.panel4.TabIndex = 48;
            // 
            // LblTempLayerColorRes
            // 
            this.LblTempLayerColorRes.AutoEllipsis = true;
            this.LblTempLayerColorRes.BorderStyle = BorderStyle.FixedSingle;
            this.LblTempLayerColorRes.Dock = DockStyle.Fill;
            this.LblTempLayerColorRes.Location = new System.Drawing.Point(0, 0);
            this.LblTempLayerColorRes.Name = "LblTempLayerColorRes";
            this.LblTempLayerColorRes.Size = new System.Drawing.Size(26, 20);
            this.LblTempLayerColorRes.TabIndex = 2;
            // 
            // BtLblTempLayerColor
            // 
            this.BtLblTempLayerColor.BackgroundImage = (Image)resources.GetObject("BtLblTempLayerColor.BackgroundImage");
            this.BtLblTempLayerColor.BackgroundImageLayout = ImageLayout.Center;
            this.BtLblTempLayerColor.Dock = DockStyle.Right;
            this.BtLblTempLayerColor.FlatStyle = FlatStyle.Flat;
            this.BtLblTempLayerColor.Location = new System.Drawing.Point(26, 0);
            this.BtLblTempLayerColor.Name = "BtLblTempLayerColor";
            this.BtLblTempLayerColor.Size = new System.Drawing.Size(27, 20);
            this.BtLblTempLayerColor.TabIndex = 11;
            this.BtLblTempLayerColor.UseVisualStyleBackColor = true;
            this.BtLblTempLayerColor.Click += new System.EventHandler(this.BtLblTempLayerColor_Click);
            // 
            // LblTempLayerColor
            // 
            this.LblTempLayerColor.AutoEllipsis = true;
            this.LblTempLayerColor.Location = new System.Drawing.Point(225, 293);
            this.LblTempLayerColor.Name = "LblTempLayerColor";
            this.LblTempLayerColor.Size = new System.Drawing.Size(48, 22);
            this.LblTempLayerColor.TabIndex = 47;
            this.LblTempLayerColor.Text = "Colour";
            this.LblTempLayerColor.TextAlign = ContentAlignment.MiddleRight;
            // 
            // TxtTempLayer
            // 
            this.TxtTempLayer.Location = new System.Drawing.Point(15, 295);
            this.TxtTempLayer.MaxLength = 64;
            this.TxtTempLayer.Name = "TxtTempLayer";
            this.TxtTempLayer.Size = new System.Drawing.Size(200, 20);
            this.TxtTempLayer.TabIndex = 45;
            // 
            // LblTempLayer
            // 
            this.LblTempLayer.AutoEllipsis = true;
            this.LblTempLayer.Location = new System.Drawing.Point(12, 270);
            this.LblTempLayer.Name = "LblTempLayer";
            this.LblTempLayer.Size = new System.Drawing.Size(323, 22);
            this.LblTempLayer.TabIndex = 46;
            this.LblTempLayer.Text = "Temp layer";
            this.LblTempLayer.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // LstProjectTypes
            // 
            this.LstProjectTypes.FormattingEnabled = true;
            this.LstProjectTypes.Location = new System.Drawing.Point(15, 104);
            this.LstProjectTypes.Name = "LstProjectTypes";
            this.LstProjectTypes.Size = new System.Drawing.Size(250, 69);
            this.LstProjectTypes.TabIndex = 49;
            this.LstProjectTypes.SelectedIndexChanged += new System.EventHandler(this.LstProjectTypes_SelectedIndexChanged);
            // 
            // txtProjectTypes
            // 
            this.txtProjectTypes.Location = new System.Drawing.Point(15, 83);
            this.txtProjectTypes.Name = "txtProjectTypes";
            this.txtProjectTypes.Size = new System.Drawing.Size(250, 20);
            this.txtProjectTypes.TabIndex = 50;
            // 
            // BtAddProjectType
            // 
            this.BtAddProjectType.BackgroundImage = (Image)resources.GetObject("BtAddProjectType.BackgroundImage");
            this.BtAddProjectType.BackgroundImageLayout = ImageLayout.None;
            this.BtAddProjectType.FlatAppearance.BorderSize = 0;
            this.BtAddProjectType.FlatStyle = FlatStyle.Flat;
            this.BtAddProjectType.Location = new System.Drawing.Point(281, 83);
            this.BtAddProjectType.Name = "BtAddProjectType";
            this.BtAddProjectType.Size = new System.Drawing.Size(19, 20);
            this.BtAddProjectType.TabIndex = 51;
            this.BtAddProjectType.UseVisualStyleBackColor = true;
            this.BtAddProjectType.Click += new System.EventHandler(this.BtAddProjectType_Click);
            // 
            // BtRemoveProjectType
            // 
            this.BtRemoveProjectType.BackgroundImage = (Image)resources.GetObject("BtRemoveProjectType.BackgroundImage");
            this.BtRemoveProjectType.BackgroundImageLayout = ImageLayout.None;
            this.BtRemoveProjectType.FlatAppearance.BorderSize = 0;
            this.BtRemoveProjectType.FlatStyle = FlatStyle.Flat;
            this.BtRemoveProjectType.Location = new System.Drawing.Point(314, 83);
            this.BtRemoveProjectType.Name = "BtRemoveProjectType";
            this.BtRemoveProjectType.Size = new System.Drawing.Size(21, 20);
            this.BtRemoveProjectType.TabIndex = 52;
            this.BtRemoveProjectType.UseVisualStyleBackColor = true;
            this.BtRemoveProjectType.Click += new System.EventHandler(this.BtRemoveProjectType_Click);
            // 
            // FrmConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 361);
            this.Controls.Add(this.BtRemoveProjectType);
            this.Controls.Add(this.BtAddProjectType);
            this.Controls.Add(this.txtProjectTypes);
            this.Controls.Add(this.LstProjectTypes);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.LblTempLayerColor);
            this.Controls.Add(this.TxtTempLayer);
            this.Controls.Add(this.LblTempLayer);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.LblInterferencesColor);
            this.Controls.Add(this.txtInterferencesLayer);
            this.Controls.Add(this.LblInterferencesLayer);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.LblColorRemarkLayer);
            this.Controls.Add(this.TxtRemarkLayer);
            this.Controls.Add(this.LblLayerRemarks);
            this.Controls.Add(this.LblProjectTypes);
            this.Controls.Add(this.CmbTransFiles);
            this.Controls.Add(this.LblTransFile);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmConfig";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Parcels config";
            this.Load += new System.EventHandler(this.FrmConfig_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Panel panel1;
        private Label LblMsg;
        private Button BtOK;
        private ComboBox CmbTransFiles;
        private Label LblTransFile;
        private Label LblProjectTypes;
        private Label LblColorRemarkLayer;
        private TextBox TxtRemarkLayer;
        private Label LblLayerRemarks;
        private Panel panel2;
        /// <summary>
        /// The three colour result labels double as storage for the chosen colour numbers.
        /// </summary>
        private Label LblColorRemarkLayerRes;
        private Button BtColorRemarkLayer;
        private Label LblInterferencesColor;
        private TextBox txtInterferencesLayer;
        private Label LblInterferencesLayer;
        private Panel panel3;
        private Label LblInterferencesColorRes;
        private Button BtInterferencesColor;
        private Panel panel4;
        private Label LblTempLayerColorRes;
        private Button BtLblTempLayerColor;
        private Label LblTempLayerColor;
        private TextBox TxtTempLayer;
        private Label LblTempLayer;
        private ListBox LstProjectTypes;
        private TextBox txtProjectTypes;
        private Button BtAddProjectType;
        private Button BtRemoveProjectType;
        /// <summary>
        /// Container for non-control components released in Dispose.
        /// </summary>
        private IContainer components = null;
    }
}
