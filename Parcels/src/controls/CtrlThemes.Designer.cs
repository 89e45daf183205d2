namespace Parcels.controls
{
    partial class CtrlThemes
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlThemes));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.LblCurrentTheme = new System.Windows.Forms.ToolStripLabel();
            this.CmbCurrentTheme = new System.Windows.Forms.ToolStripComboBox();
            this.BtReloadData = new System.Windows.Forms.ToolStripButton();
            this.BtZoomToSelection = new System.Windows.Forms.ToolStripButton();
            this.BtRemarkGeometry = new System.Windows.Forms.ToolStripButton();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.PanelResults = new System.Windows.Forms.Panel();
            this.DtThemeResults = new System.Windows.Forms.DataGridView();
            this.RESULT_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_THEME_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_ORIGINAL_POLYGON_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_ORIGINAL_LABEL_STRING = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_TH_GEOM_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_TH_LABEL_STRING = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_GEOM_TYPE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_LABEL_STRING = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_LABEL_X = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_LABEL_Y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_LABEL_Z = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_AREA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_PERIMETER = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RESULT_LENGHT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.BtDrawSelectedResults = new System.Windows.Forms.ToolStripButton();
            this.BtClearDrawedResults = new System.Windows.Forms.ToolStripButton();
            this.BtSetLabelResults = new System.Windows.Forms.ToolStripButton();
            this.BtToExcelResults = new System.Windows.Forms.ToolStripButton();
            this.btGroup = new System.Windows.Forms.ToolStripButton();
            this.LblPanelResults = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.PanelGeometry = new System.Windows.Forms.Panel();
            this.DtThemeGeometry = new System.Windows.Forms.DataGridView();
            this.GEOM_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.THEME_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GEOM_TYPE = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LABEL_STRING = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LABEL_X = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LABEL_Y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LABEL_Z = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AREA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PERIMETER = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LENGHT = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.BtLoadGeometry = new System.Windows.Forms.ToolStripButton();
            this.BtSetLabelGeometry = new System.Windows.Forms.ToolStripButton();
            this.BtEditGeometry = new System.Windows.Forms.ToolStripButton();
            this.BtClearGeometry = new System.Windows.Forms.ToolStripButton();
            this.BtRemoveSelectedGeometry = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtDrawSelectedGeometry = new System.Windows.Forms.ToolStripButton();
            this.BtUndrawSelectedGeometry = new System.Windows.Forms.ToolStripButton();
            this.BtClearDrawedGeometry = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtToExcelGeometry = new System.Windows.Forms.ToolStripButton();
            this.BtImportFromExcel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.BtStartProcess = new System.Windows.Forms.ToolStripButton();
            this.LblGeometry = new System.Windows.Forms.Label();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.PanelResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtThemeResults)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.PanelGeometry.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtThemeGeometry)).BeginInit();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LblCurrentTheme,
            this.CmbCurrentTheme,
            this.BtReloadData,
            this.BtZoomToSelection,
            this.BtRemarkGeometry});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(391, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // LblCurrentTheme
            // 
            this.LblCurrentTheme.Name = "LblCurrentTheme";
            this.LblCurrentTheme.Size = new System.Drawing.Size(84, 22);
            this.LblCurrentTheme.Text = "Current theme";
            // 
            // CmbCurrentTheme
            // 
            this.CmbCurrentTheme.AutoToolTip = true;
            this.CmbCurrentTheme.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbCurrentTheme.Name = "CmbCurrentTheme";
            this.CmbCurrentTheme.Size = new System.Drawing.Size(200, 25);
            this.CmbCurrentTheme.SelectedIndexChanged += new System.EventHandler(this.CmbCurrentTheme_SelectedIndexChanged);
            // 
            // BtReloadData
            // 
            this.BtReloadData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtReloadData.Image = ((System.Drawing.Image)(resources.GetObject("BtReloadData.Image")));
            this.BtReloadData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtReloadData.Name = "BtReloadData";
            this.BtReloadData.Size = new System.Drawing.Size(23, 22);
            this.BtReloadData.ToolTipText = "Reload list polygons";
            this.BtReloadData.Click += new System.EventHandler(this.BtReloadData_Click);
            // 
            // BtZoomToSelection
            // 
            this.BtZoomToSelection.Checked = true;
            this.BtZoomToSelection.CheckOnClick = true;
            this.BtZoomToSelection.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtZoomToSelection.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtZoomToSelection.Image = ((System.Drawing.Image)(resources.GetObject("BtZoomToSelection.Image")));
            this.BtZoomToSelection.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtZoomToSelection.Name = "BtZoomToSelection";
            this.BtZoomToSelection.Size = new System.Drawing.Size(23, 22);
            this.BtZoomToSelection.ToolTipText = "Activate / Deactivate Zoom dinamic in selections";
            // 
            // BtRemarkGeometry
            // 
            this.BtRemarkGeometry.Checked = true;
            this.BtRemarkGeometry.CheckOnClick = true;
            this.BtRemarkGeometry.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtRemarkGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtRemarkGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtRemarkGeometry.Image")));
            this.BtRemarkGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtRemarkGeometry.Name = "BtRemarkGeometry";
            this.BtRemarkGeometry.Size = new System.Drawing.Size(23, 22);
            this.BtRemarkGeometry.ToolTipText = "Remark selected polygons in drawing";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblMsg,
            this.progressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(3, 582);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(391, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // lblMsg
            // 
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(0, 17);
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(100, 16);
            this.progressBar1.Visible = false;
            // 
            // PanelResults
            // 
            this.PanelResults.Controls.Add(this.DtThemeResults);
            this.PanelResults.Controls.Add(this.toolStrip2);
            this.PanelResults.Controls.Add(this.LblPanelResults);
            this.PanelResults.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PanelResults.Location = new System.Drawing.Point(3, 391);
            this.PanelResults.Name = "PanelResults";
            this.PanelResults.Size = new System.Drawing.Size(391, 191);
            this.PanelResults.TabIndex = 3;
            // 
            // DtThemeResults
            // 
            this.DtThemeResults.AllowUserToAddRows = false;
            this.DtThemeResults.AllowUserToDeleteRows = false;
            this.DtThemeResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DtThemeResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RESULT_ID,
            this.RESULT_THEME_ID,
            this.RESULT_ORIGINAL_POLYGON_ID,
            this.RESULT_ORIGINAL_LABEL_STRING,
            this.RESULT_TH_GEOM_ID,
            this.RESULT_TH_LABEL_STRING,
            this.RESULT_GEOM_TYPE,
            this.RESULT_LABEL_STRING,
            this.RESULT_LABEL_X,
            this.RESULT_LABEL_Y,
            this.RESULT_LABEL_Z,
            this.RESULT_AREA,
            this.RESULT_PERIMETER,
            this.RESULT_LENGHT});
            this.DtThemeResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DtThemeResults.Location = new System.Drawing.Point(0, 23);
            this.DtThemeResults.Name = "DtThemeResults";
            this.DtThemeResults.RowHeadersWidth = 25;
            this.DtThemeResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DtThemeResults.Size = new System.Drawing.Size(367, 168);
            this.DtThemeResults.TabIndex = 5;
            this.DtThemeResults.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DtThemeResults_CellEndEdit);
            this.DtThemeResults.SelectionChanged += new System.EventHandler(this.DtThemeResults_SelectionChanged);
            // 
            // RESULT_ID
            // 
            this.RESULT_ID.HeaderText = "Result Id";
            this.RESULT_ID.Name = "RESULT_ID";
            this.RESULT_ID.ReadOnly = true;
            this.RESULT_ID.Visible = false;
            // 
            // RESULT_THEME_ID
            // 
            this.RESULT_THEME_ID.HeaderText = "Theme Id";
            this.RESULT_THEME_ID.Name = "RESULT_THEME_ID";
            this.RESULT_THEME_ID.ReadOnly = true;
            this.RESULT_THEME_ID.Visible = false;
            // 
            // RESULT_ORIGINAL_POLYGON_ID
            // 
            this.RESULT_ORIGINAL_POLYGON_ID.HeaderText = "Original polygon Id";
            this.RESULT_ORIGINAL_POLYGON_ID.Name = "RESULT_ORIGINAL_POLYGON_ID";
            this.RESULT_ORIGINAL_POLYGON_ID.ReadOnly = true;
            this.RESULT_ORIGINAL_POLYGON_ID.Visible = false;
            // 
            // RESULT_ORIGINAL_LABEL_STRING
            // 
            this.RESULT_ORIGINAL_LABEL_STRING.HeaderText = "Label origin";
            this.RESULT_ORIGINAL_LABEL_STRING.Name = "RESULT_ORIGINAL_LABEL_STRING";
            this.RESULT_ORIGINAL_LABEL_STRING.ReadOnly = true;
            // 
            // RESULT_TH_GEOM_ID
            // 
            this.RESULT_TH_GEOM_ID.HeaderText = "Geom theme Id";
            this.RESULT_TH_GEOM_ID.Name = "RESULT_TH_GEOM_ID";
            this.RESULT_TH_GEOM_ID.ReadOnly = true;
            this.RESULT_TH_GEOM_ID.Visible = false;
            // 
            // RESULT_TH_LABEL_STRING
            // 
            this.RESULT_TH_LABEL_STRING.HeaderText = "Label g. theme";
            this.RESULT_TH_LABEL_STRING.Name = "RESULT_TH_LABEL_STRING";
            this.RESULT_TH_LABEL_STRING.ReadOnly = true;
            // 
            // RESULT_GEOM_TYPE
            // 
            this.RESULT_GEOM_TYPE.HeaderText = "Geometry type";
            this.RESULT_GEOM_TYPE.Name = "RESULT_GEOM_TYPE";
            this.RESULT_GEOM_TYPE.ReadOnly = true;
            this.RESULT_GEOM_TYPE.Visible = false;
            // 
            // RESULT_LABEL_STRING
            // 
            this.RESULT_LABEL_STRING.HeaderText = "Label";
            this.RESULT_LABEL_STRING.Name = "RESULT_LABEL_STRING";
            // 
            // RESULT_LABEL_X
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Format = "N2";
            dataGridViewCellStyle1.NullValue = "0";
            this.RESULT_LABEL_X.DefaultCellStyle = dataGridViewCellStyle1;
            this.RESULT_LABEL_X.HeaderText = "Label X";
            this.RESULT_LABEL_X.Name = "RESULT_LABEL_X";
            this.RESULT_LABEL_X.ReadOnly = true;
            this.RESULT_LABEL_X.Visible = false;
            // 
            // RESULT_LABEL_Y
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N2";
            dataGridViewCellStyle2.NullValue = "0";
            this.RESULT_LABEL_Y.DefaultCellStyle = dataGridViewCellStyle2;
            this.RESULT_LABEL_Y.HeaderText = "Label Y";
            this.RESULT_LABEL_Y.Name = "RESULT_LABEL_Y";
            this.RESULT_LABEL_Y.ReadOnly = true;
            this.RESULT_LABEL_Y.Visible = false;
            // 
            // RESULT_LABEL_Z
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = "0";
            this.RESULT_LABEL_Z.DefaultCellStyle = dataGridViewCellStyle3;
            this.RESULT_LABEL_Z.HeaderText = "Label Z";
            this.RESULT_LABEL_Z.Name = "RESULT_LABEL_Z";
            this.RESULT_LABEL_Z.ReadOnly = true;
            this.RESULT_LABEL_Z.Visible = false;
            // 
            // RESULT_AREA
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle4.Format = "N2";
            dataGridViewCellStyle4.NullValue = "0";
            this.RESULT_AREA.DefaultCellStyle = dataGridViewCellStyle4;
            this.RESULT_AREA.HeaderText = "Area";
            this.RESULT_AREA.Name = "RESULT_AREA";
            this.RESULT_AREA.ReadOnly = true;
            // 
            // RESULT_PERIMETER
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle5.Format = "N2";
            dataGridViewCellStyle5.NullValue = "0";
            this.RESULT_PERIMETER.DefaultCellStyle = dataGridViewCellStyle5;
            this.RESULT_PERIMETER.HeaderText = "Perimeter";
            this.RESULT_PERIMETER.Name = "RESULT_PERIMETER";
            this.RESULT_PERIMETER.ReadOnly = true;
            // 
            // RESULT_LENGHT
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle6.Format = "N2";
            dataGridViewCellStyle6.NullValue = "0";
            this.RESULT_LENGHT.DefaultCellStyle = dataGridViewCellStyle6;
            this.RESULT_LENGHT.HeaderText = "Lenght";
            this.RESULT_LENGHT.Name = "RESULT_LENGHT";
            this.RESULT_LENGHT.ReadOnly = true;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtDrawSelectedResults,
            this.BtClearDrawedResults,
            this.BtSetLabelResults,
            this.BtToExcelResults,
            this.btGroup});
            this.toolStrip2.Location = new System.Drawing.Point(367, 23);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(24, 168);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // BtDrawSelectedResults
            // 
            this.BtDrawSelectedResults.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtDrawSelectedResults.Image = ((System.Drawing.Image)(resources.GetObject("BtDrawSelectedResults.Image")));
            this.BtDrawSelectedResults.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtDrawSelectedResults.Name = "BtDrawSelectedResults";
            this.BtDrawSelectedResults.Size = new System.Drawing.Size(21, 20);
            this.BtDrawSelectedResults.ToolTipText = "Show selected polygons";
            this.BtDrawSelectedResults.Click += new System.EventHandler(this.BtDrawSelectedResults_Click);
            // 
            // BtClearDrawedResults
            // 
            this.BtClearDrawedResults.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtClearDrawedResults.Image = ((System.Drawing.Image)(resources.GetObject("BtClearDrawedResults.Image")));
            this.BtClearDrawedResults.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtClearDrawedResults.Name = "BtClearDrawedResults";
            this.BtClearDrawedResults.Size = new System.Drawing.Size(21, 20);
            this.BtClearDrawedResults.ToolTipText = "Delete drawn polygons";
            this.BtClearDrawedResults.Click += new System.EventHandler(this.BtClearDrawedResults_Click);
            // 
            // BtSetLabelResults
            // 
            this.BtSetLabelResults.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtSetLabelResults.Image = ((System.Drawing.Image)(resources.GetObject("BtSetLabelResults.Image")));
            this.BtSetLabelResults.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtSetLabelResults.Name = "BtSetLabelResults";
            this.BtSetLabelResults.Size = new System.Drawing.Size(21, 20);
            this.BtSetLabelResults.ToolTipText = "Set label to selected geometry";
            this.BtSetLabelResults.Click += new System.EventHandler(this.BtSetLabelResults_Click);
            // 
            // BtToExcelResults
            // 
            this.BtToExcelResults.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtToExcelResults.Image = ((System.Drawing.Image)(resources.GetObject("BtToExcelResults.Image")));
            this.BtToExcelResults.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtToExcelResults.Name = "BtToExcelResults";
            this.BtToExcelResults.Size = new System.Drawing.Size(21, 20);
            this.BtToExcelResults.ToolTipText = "Export polygons list to Excel";
            this.BtToExcelResults.Click += new System.EventHandler(this.BtToExcelResults_Click);
            // 
            // btGroup
            // 
            this.btGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btGroup.Image = ((System.Drawing.Image)(resources.GetObject("btGroup.Image")));
            this.btGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btGroup.Name = "btGroup";
            this.btGroup.Size = new System.Drawing.Size(21, 20);
            this.btGroup.ToolTipText = "View results grouped by parcel";
            this.btGroup.Click += new System.EventHandler(this.BtGroup_Click);
            // 
            // LblPanelResults
            // 
            this.LblPanelResults.AutoEllipsis = true;
            this.LblPanelResults.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblPanelResults.Location = new System.Drawing.Point(0, 0);
            this.LblPanelResults.Name = "LblPanelResults";
            this.LblPanelResults.Size = new System.Drawing.Size(391, 23);
            this.LblPanelResults.TabIndex = 1;
            this.LblPanelResults.Text = "Results list";
            this.LblPanelResults.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(3, 388);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(391, 3);
            this.splitter1.TabIndex = 4;
            this.splitter1.TabStop = false;
            // 
            // PanelGeometry
            // 
            this.PanelGeometry.Controls.Add(this.DtThemeGeometry);
            this.PanelGeometry.Controls.Add(this.toolStrip3);
            this.PanelGeometry.Controls.Add(this.LblGeometry);
            this.PanelGeometry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PanelGeometry.Location = new System.Drawing.Point(3, 28);
            this.PanelGeometry.Name = "PanelGeometry";
            this.PanelGeometry.Size = new System.Drawing.Size(391, 360);
            this.PanelGeometry.TabIndex = 5;
            // 
            // DtThemeGeometry
            // 
            this.DtThemeGeometry.AllowUserToAddRows = false;
            this.DtThemeGeometry.AllowUserToDeleteRows = false;
            this.DtThemeGeometry.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DtThemeGeometry.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GEOM_ID,
            this.THEME_ID,
            this.GEOM_TYPE,
            this.LABEL_STRING,
            this.LABEL_X,
            this.LABEL_Y,
            this.LABEL_Z,
            this.AREA,
            this.PERIMETER,
            this.LENGHT});
            this.DtThemeGeometry.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DtThemeGeometry.Location = new System.Drawing.Point(0, 23);
            this.DtThemeGeometry.Name = "DtThemeGeometry";
            this.DtThemeGeometry.RowHeadersWidth = 25;
            this.DtThemeGeometry.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DtThemeGeometry.Size = new System.Drawing.Size(367, 337);
            this.DtThemeGeometry.TabIndex = 4;
            this.DtThemeGeometry.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DtThemeGeometry_CellEndEdit);
            this.DtThemeGeometry.SelectionChanged += new System.EventHandler(this.DtThemeGeometry_SelectionChanged);
            // 
            // GEOM_ID
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle7.Format = "N0";
            dataGridViewCellStyle7.NullValue = "0";
            this.GEOM_ID.DefaultCellStyle = dataGridViewCellStyle7;
            this.GEOM_ID.HeaderText = "Id";
            this.GEOM_ID.Name = "GEOM_ID";
            this.GEOM_ID.ReadOnly = true;
            this.GEOM_ID.Visible = false;
            this.GEOM_ID.Width = 50;
            // 
            // THEME_ID
            // 
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle8.Format = "N0";
            dataGridViewCellStyle8.NullValue = "0";
            this.THEME_ID.DefaultCellStyle = dataGridViewCellStyle8;
            this.THEME_ID.HeaderText = "Theme Id";
            this.THEME_ID.Name = "THEME_ID";
            this.THEME_ID.ReadOnly = true;
            this.THEME_ID.Visible = false;
            this.THEME_ID.Width = 70;
            // 
            // GEOM_TYPE
            // 
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle9.Format = "N0";
            dataGridViewCellStyle9.NullValue = "0";
            this.GEOM_TYPE.DefaultCellStyle = dataGridViewCellStyle9;
            this.GEOM_TYPE.HeaderText = "Geom type";
            this.GEOM_TYPE.Name = "GEOM_TYPE";
            this.GEOM_TYPE.ReadOnly = true;
            this.GEOM_TYPE.Visible = false;
            // 
            // LABEL_STRING
            // 
            this.LABEL_STRING.HeaderText = "Label";
            this.LABEL_STRING.Name = "LABEL_STRING";
            // 
            // LABEL_X
            // 
            dataGridViewCellStyle10.Format = "N2";
            dataGridViewCellStyle10.NullValue = "0";
            this.LABEL_X.DefaultCellStyle = dataGridViewCellStyle10;
            this.LABEL_X.HeaderText = "Label X";
            this.LABEL_X.Name = "LABEL_X";
            this.LABEL_X.ReadOnly = true;
            this.LABEL_X.Visible = false;
            // 
            // LABEL_Y
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle11.Format = "N2";
            dataGridViewCellStyle11.NullValue = "0";
            this.LABEL_Y.DefaultCellStyle = dataGridViewCellStyle11;
            this.LABEL_Y.HeaderText = "Label Y";
            this.LABEL_Y.Name = "LABEL_Y";
            this.LABEL_Y.ReadOnly = true;
            this.LABEL_Y.Visible = false;
            // 
            // LABEL_Z
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle12.Format = "N2";
            dataGridViewCellStyle12.NullValue = "0";
            this.LABEL_Z.DefaultCellStyle = dataGridViewCellStyle12;
            this.LABEL_Z.HeaderText = "Label Z";
            this.LABEL_Z.Name = "LABEL_Z";
            this.LABEL_Z.ReadOnly = true;
            this.LABEL_Z.Visible = false;
            // 
            // AREA
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle13.Format = "N2";
            dataGridViewCellStyle13.NullValue = "0";
            this.AREA.DefaultCellStyle = dataGridViewCellStyle13;
            this.AREA.HeaderText = "Area";
            this.AREA.Name = "AREA";
            this.AREA.ReadOnly = true;
            // 
            // PERIMETER
            // 
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle14.Format = "N2";
            dataGridViewCellStyle14.NullValue = "0";
            this.PERIMETER.DefaultCellStyle = dataGridViewCellStyle14;
            this.PERIMETER.HeaderText = "Perimeter";
            this.PERIMETER.Name = "PERIMETER";
            this.PERIMETER.ReadOnly = true;
            // 
            // LENGHT
            // 
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle15.Format = "N2";
            dataGridViewCellStyle15.NullValue = "0";
            this.LENGHT.DefaultCellStyle = dataGridViewCellStyle15;
            this.LENGHT.HeaderText = "Lenght";
            this.LENGHT.Name = "LENGHT";
            this.LENGHT.ReadOnly = true;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtLoadGeometry,
            this.BtSetLabelGeometry,
            this.BtEditGeometry,
            this.BtClearGeometry,
            this.BtRemoveSelectedGeometry,
            this.toolStripSeparator2,
            this.BtDrawSelectedGeometry,
            this.BtUndrawSelectedGeometry,
            this.BtClearDrawedGeometry,
            this.toolStripSeparator1,
            this.BtToExcelGeometry,
            this.BtImportFromExcel,
            this.toolStripSeparator3,
            this.BtStartProcess});
            this.toolStrip3.Location = new System.Drawing.Point(367, 23);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(24, 337);
            this.toolStrip3.TabIndex = 3;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // BtLoadGeometry
            // 
            this.BtLoadGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtLoadGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtLoadGeometry.Image")));
            this.BtLoadGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtLoadGeometry.Name = "BtLoadGeometry";
            this.BtLoadGeometry.Size = new System.Drawing.Size(21, 20);
            this.BtLoadGeometry.ToolTipText = "Load geometry from drawing";
            this.BtLoadGeometry.Click += new System.EventHandler(this.BtLoadGeometry_Click);
            // 
            // BtSetLabelGeometry
            // 
            this.BtSetLabelGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtSetLabelGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtSetLabelGeometry.Image")));
            this.BtSetLabelGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtSetLabelGeometry.Name = "BtSetLabelGeometry";
            this.BtSetLabelGeometry.Size = new System.Drawing.Size(21, 20);
            this.BtSetLabelGeometry.ToolTipText = "Set label to selected geometry";
            this.BtSetLabelGeometry.Click += new System.EventHandler(this.BtSetLabelGeometry_Click);
            // 
            // BtEditGeometry
            // 
            this.BtEditGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtEditGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtEditGeometry.Image")));
            this.BtEditGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtEditGeometry.Name = "BtEditGeometry";
            this.BtEditGeometry.Size = new System.Drawing.Size(21, 20);
            this.BtEditGeometry.ToolTipText = "Edit selected geometry";
            this.BtEditGeometry.Click += new System.EventHandler(this.BtEditGeometry_Click);
            // 
            // BtClearGeometry
            // 
            this.BtClearGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtClearGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtClearGeometry.Image")));
            this.BtClearGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtClearGeometry.Name = "BtClearGeometry";
            this.BtClearGeometry.Size = new System.Drawing.Size(21, 20);
            this.BtClearGeometry.ToolTipText = "Delete all original stored polygons";
            this.BtClearGeometry.Click += new System.EventHandler(this.BtClearGeometry_Click);
            // 
            // BtRemoveSelectedGeometry
            // 
            this.BtRemoveSelectedGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtRemoveSelectedGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtRemoveSelectedGeometry.Image")));
            this.BtRemoveSelectedGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtRemoveSelectedGeometry.Name = "BtRemoveSelectedGeometry";
            this.BtRemoveSelectedGeometry.Size = new System.Drawing.Size(21, 20);
            this.BtRemoveSelectedGeometry.ToolTipText = "Remove selected polygons";
            this.BtRemoveSelectedGeometry.Click += new System.EventHandler(this.BtRemoveSelectedGeometry_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(21, 6);
            // 
            // BtDrawSelectedGeometry
            // 
            this.BtDrawSelectedGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtDrawSelectedGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtDrawSelectedGeometry.Image")));
            this.BtDrawSelectedGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtDrawSelectedGeometry.Name = "BtDrawSelectedGeometry";
            this.BtDrawSelectedGeometry.Size = new System.Drawing.Size(21, 20);
            this.BtDrawSelectedGeometry.ToolTipText = "Show selected polygons";
            this.BtDrawSelectedGeometry.Click += new System.EventHandler(this.BtDrawSelectedGeometry_Click);
            // 
            // BtUndrawSelectedGeometry
            // 
            this.BtUndrawSelectedGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtUndrawSelectedGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtUndrawSelectedGeometry.Image")));
            this.BtUndrawSelectedGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtUndrawSelectedGeometry.Name = "BtUndrawSelectedGeometry";
            this.BtUndrawSelectedGeometry.Size = new System.Drawing.Size(21, 20);
            this.BtUndrawSelectedGeometry.ToolTipText = "Remove selected polygons from drawing";
            this.BtUndrawSelectedGeometry.Click += new System.EventHandler(this.BtUndrawSelectedGeometry_Click);
            // 
            // BtClearDrawedGeometry
            // 
            this.BtClearDrawedGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtClearDrawedGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtClearDrawedGeometry.Image")));
            this.BtClearDrawedGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtClearDrawedGeometry.Name = "BtClearDrawedGeometry";
            this.BtClearDrawedGeometry.Size = new System.Drawing.Size(21, 20);
            this.BtClearDrawedGeometry.ToolTipText = "Delete drawn polygons";
            this.BtClearDrawedGeometry.Click += new System.EventHandler(this.BtClearDrawedGeometry_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(21, 6);
            // 
            // BtToExcelGeometry
            // 
            this.BtToExcelGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtToExcelGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtToExcelGeometry.Image")));
            this.BtToExcelGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtToExcelGeometry.Name = "BtToExcelGeometry";
            this.BtToExcelGeometry.Size = new System.Drawing.Size(21, 20);
            this.BtToExcelGeometry.ToolTipText = "Export polygons list to Excel";
            this.BtToExcelGeometry.Click += new System.EventHandler(this.BtToExcelGeometry_Click);
            // 
            // BtImportFromExcel
            // 
            this.BtImportFromExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtImportFromExcel.Image = ((System.Drawing.Image)(resources.GetObject("BtImportFromExcel.Image")));
            this.BtImportFromExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtImportFromExcel.Name = "BtImportFromExcel";
            this.BtImportFromExcel.Size = new System.Drawing.Size(21, 20);
            this.BtImportFromExcel.ToolTipText = "Import data from Microsoft Excel";
            this.BtImportFromExcel.Click += new System.EventHandler(this.BtImportFromExcel_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(21, 6);
            // 
            // BtStartProcess
            // 
            this.BtStartProcess.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtStartProcess.Image = ((System.Drawing.Image)(resources.GetObject("BtStartProcess.Image")));
            this.BtStartProcess.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtStartProcess.Name = "BtStartProcess";
            this.BtStartProcess.Size = new System.Drawing.Size(21, 20);
            this.BtStartProcess.ToolTipText = "Start process";
            this.BtStartProcess.Click += new System.EventHandler(this.BtStartProcess_Click);
            // 
            // LblGeometry
            // 
            this.LblGeometry.AutoEllipsis = true;
            this.LblGeometry.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblGeometry.Location = new System.Drawing.Point(0, 0);
            this.LblGeometry.Name = "LblGeometry";
            this.LblGeometry.Size = new System.Drawing.Size(391, 23);
            this.LblGeometry.TabIndex = 2;
            this.LblGeometry.Text = "Geometry theme";
            this.LblGeometry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CtrlThemes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PanelGeometry);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.PanelResults);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "CtrlThemes";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(397, 607);
            this.Load += new System.EventHandler(this.CtrlThemes_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.PanelResults.ResumeLayout(false);
            this.PanelResults.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtThemeResults)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.PanelGeometry.ResumeLayout(false);
            this.PanelGeometry.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtThemeGeometry)).EndInit();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel LblCurrentTheme;
        private System.Windows.Forms.ToolStripComboBox CmbCurrentTheme;
        private System.Windows.Forms.ToolStripButton BtReloadData;
        private System.Windows.Forms.ToolStripButton BtZoomToSelection;
        private System.Windows.Forms.ToolStripButton BtRemarkGeometry;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblMsg;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.Windows.Forms.Panel PanelResults;
        private System.Windows.Forms.DataGridView DtThemeResults;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.Label LblPanelResults;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.Panel PanelGeometry;
        private System.Windows.Forms.DataGridView DtThemeGeometry;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.Label LblGeometry;
        private System.Windows.Forms.ToolStripButton BtLoadGeometry;
        private System.Windows.Forms.ToolStripButton BtEditGeometry;
        private System.Windows.Forms.ToolStripButton BtClearGeometry;
        private System.Windows.Forms.ToolStripButton BtRemoveSelectedGeometry;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton BtDrawSelectedGeometry;
        private System.Windows.Forms.ToolStripButton BtUndrawSelectedGeometry;
        private System.Windows.Forms.ToolStripButton BtClearDrawedGeometry;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton BtToExcelGeometry;
        private System.Windows.Forms.ToolStripButton BtImportFromExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton BtStartProcess;
        private System.Windows.Forms.ToolStripButton BtDrawSelectedResults;
        private System.Windows.Forms.ToolStripButton BtClearDrawedResults;
        private System.Windows.Forms.ToolStripButton BtSetLabelResults;
        private System.Windows.Forms.ToolStripButton BtSetLabelGeometry;
        private System.Windows.Forms.ToolStripButton BtToExcelResults;
        private System.Windows.Forms.DataGridViewTextBoxColumn GEOM_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn THEME_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn GEOM_TYPE;
        private System.Windows.Forms.DataGridViewTextBoxColumn LABEL_STRING;
        private System.Windows.Forms.DataGridViewTextBoxColumn LABEL_X;
        private System.Windows.Forms.DataGridViewTextBoxColumn LABEL_Y;
        private System.Windows.Forms.DataGridViewTextBoxColumn LABEL_Z;
        private System.Windows.Forms.DataGridViewTextBoxColumn AREA;
        private System.Windows.Forms.DataGridViewTextBoxColumn PERIMETER;
        private System.Windows.Forms.DataGridViewTextBoxColumn LENGHT;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_THEME_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_ORIGINAL_POLYGON_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_ORIGINAL_LABEL_STRING;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_TH_GEOM_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_TH_LABEL_STRING;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_GEOM_TYPE;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_LABEL_STRING;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_LABEL_X;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_LABEL_Y;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_LABEL_Z;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_AREA;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_PERIMETER;
        private System.Windows.Forms.DataGridViewTextBoxColumn RESULT_LENGHT;
        private System.Windows.Forms.ToolStripButton btGroup;
    }
}
