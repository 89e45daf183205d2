namespace Parcels.controls
{
    partial class CtrlOriginalGeometry
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlOriginalGeometry));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.lblMsg = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lblLabelFilter = new System.Windows.Forms.ToolStripLabel();
            this.txtLabelFilter = new System.Windows.Forms.ToolStripTextBox();
            this.btReloadData = new System.Windows.Forms.ToolStripButton();
            this.BtOnlyErrors = new System.Windows.Forms.ToolStripButton();
            this.BtZoomToSelection = new System.Windows.Forms.ToolStripButton();
            this.BtRemarkPolygons = new System.Windows.Forms.ToolStripButton();
            this.BtSelectFromScreen = new System.Windows.Forms.ToolStripButton();
            this.panelErrors = new System.Windows.Forms.Panel();
            this.LstErrorsDetected = new System.Windows.Forms.ListBox();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.BtShowError = new System.Windows.Forms.ToolStripButton();
            this.BtClearListErrors = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.BtSaveIssues = new System.Windows.Forms.ToolStripButton();
            this.BtLoadIssues = new System.Windows.Forms.ToolStripButton();
            this.lblListErrors = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.BtLoadOriginalGeometry = new System.Windows.Forms.ToolStripButton();
            this.BtEditPolygon = new System.Windows.Forms.ToolStripButton();
            this.BtClearPolygons = new System.Windows.Forms.ToolStripButton();
            this.BtRemoveSelectedPolygons = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.BtShowSelectedPolygons = new System.Windows.Forms.ToolStripButton();
            this.BtUndrawSelectedPolygons = new System.Windows.Forms.ToolStripButton();
            this.BtClearDrawedPolygs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.BtGetInterferences = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.BtToExcel = new System.Windows.Forms.ToolStripButton();
            this.BtImportFromExcel = new System.Windows.Forms.ToolStripButton();
            this.DtPolygons = new System.Windows.Forms.DataGridView();
            this.ORIGINAL_POLYGON_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LABEL_STRING = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LABEL_X = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LABEL_Y = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LABEL_Z = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AREA = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PERIMETER = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.statusStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panelErrors.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtPolygons)).BeginInit();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblMsg,
            this.progressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(3, 475);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(409, 22);
            this.statusStrip1.TabIndex = 1;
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
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblLabelFilter,
            this.txtLabelFilter,
            this.btReloadData,
            this.BtOnlyErrors,
            this.BtZoomToSelection,
            this.BtRemarkPolygons,
            this.BtSelectFromScreen});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(409, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // lblLabelFilter
            // 
            this.lblLabelFilter.Name = "lblLabelFilter";
            this.lblLabelFilter.Size = new System.Drawing.Size(62, 22);
            this.lblLabelFilter.Text = "Label filter";
            // 
            // txtLabelFilter
            // 
            this.txtLabelFilter.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.txtLabelFilter.Name = "txtLabelFilter";
            this.txtLabelFilter.Size = new System.Drawing.Size(100, 25);
            // 
            // btReloadData
            // 
            this.btReloadData.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btReloadData.Image = ((System.Drawing.Image)(resources.GetObject("btReloadData.Image")));
            this.btReloadData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btReloadData.Name = "btReloadData";
            this.btReloadData.Size = new System.Drawing.Size(23, 22);
            this.btReloadData.ToolTipText = "Reload list polygons";
            this.btReloadData.Click += new System.EventHandler(this.BtReloadData_Click);
            // 
            // BtOnlyErrors
            // 
            this.BtOnlyErrors.CheckOnClick = true;
            this.BtOnlyErrors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtOnlyErrors.Image = ((System.Drawing.Image)(resources.GetObject("BtOnlyErrors.Image")));
            this.BtOnlyErrors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtOnlyErrors.Name = "BtOnlyErrors";
            this.BtOnlyErrors.Size = new System.Drawing.Size(23, 22);
            this.BtOnlyErrors.ToolTipText = "Perform only geometry error detection";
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
            // BtRemarkPolygons
            // 
            this.BtRemarkPolygons.Checked = true;
            this.BtRemarkPolygons.CheckOnClick = true;
            this.BtRemarkPolygons.CheckState = System.Windows.Forms.CheckState.Checked;
            this.BtRemarkPolygons.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtRemarkPolygons.Image = ((System.Drawing.Image)(resources.GetObject("BtRemarkPolygons.Image")));
            this.BtRemarkPolygons.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtRemarkPolygons.Name = "BtRemarkPolygons";
            this.BtRemarkPolygons.Size = new System.Drawing.Size(23, 22);
            this.BtRemarkPolygons.ToolTipText = "Remark selected polygons in drawing";
            // 
            // BtSelectFromScreen
            // 
            this.BtSelectFromScreen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtSelectFromScreen.Image = ((System.Drawing.Image)(resources.GetObject("BtSelectFromScreen.Image")));
            this.BtSelectFromScreen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtSelectFromScreen.Name = "BtSelectFromScreen";
            this.BtSelectFromScreen.Size = new System.Drawing.Size(23, 22);
            this.BtSelectFromScreen.ToolTipText = "Select from screen";
            this.BtSelectFromScreen.Click += new System.EventHandler(this.BtSelectFromScreen_Click);
            // 
            // panelErrors
            // 
            this.panelErrors.Controls.Add(this.LstErrorsDetected);
            this.panelErrors.Controls.Add(this.toolStrip2);
            this.panelErrors.Controls.Add(this.lblListErrors);
            this.panelErrors.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelErrors.Location = new System.Drawing.Point(3, 321);
            this.panelErrors.Name = "panelErrors";
            this.panelErrors.Size = new System.Drawing.Size(409, 154);
            this.panelErrors.TabIndex = 5;
            // 
            // LstErrorsDetected
            // 
            this.LstErrorsDetected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LstErrorsDetected.FormattingEnabled = true;
            this.LstErrorsDetected.Location = new System.Drawing.Point(0, 23);
            this.LstErrorsDetected.Name = "LstErrorsDetected";
            this.LstErrorsDetected.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.LstErrorsDetected.Size = new System.Drawing.Size(385, 131);
            this.LstErrorsDetected.TabIndex = 3;
            this.LstErrorsDetected.SelectedIndexChanged += new System.EventHandler(this.LstErrorsDetected_SelectedIndexChanged);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtShowError,
            this.BtClearListErrors,
            this.toolStripSeparator4,
            this.BtSaveIssues,
            this.BtLoadIssues});
            this.toolStrip2.Location = new System.Drawing.Point(385, 23);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(24, 131);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // BtShowError
            // 
            this.BtShowError.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtShowError.Image = ((System.Drawing.Image)(resources.GetObject("BtShowError.Image")));
            this.BtShowError.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtShowError.Name = "BtShowError";
            this.BtShowError.Size = new System.Drawing.Size(21, 20);
            this.BtShowError.ToolTipText = "Show selected errors";
            this.BtShowError.Click += new System.EventHandler(this.BtShowError_Click);
            // 
            // BtClearListErrors
            // 
            this.BtClearListErrors.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtClearListErrors.Image = ((System.Drawing.Image)(resources.GetObject("BtClearListErrors.Image")));
            this.BtClearListErrors.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtClearListErrors.Name = "BtClearListErrors";
            this.BtClearListErrors.Size = new System.Drawing.Size(21, 20);
            this.BtClearListErrors.ToolTipText = "Clear list errors";
            this.BtClearListErrors.Click += new System.EventHandler(this.BtClearListErrors_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(21, 6);
            // 
            // BtSaveIssues
            // 
            this.BtSaveIssues.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtSaveIssues.Image = ((System.Drawing.Image)(resources.GetObject("BtSaveIssues.Image")));
            this.BtSaveIssues.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtSaveIssues.Name = "BtSaveIssues";
            this.BtSaveIssues.Size = new System.Drawing.Size(21, 20);
            this.BtSaveIssues.ToolTipText = "Save issues list";
            this.BtSaveIssues.Click += new System.EventHandler(this.BtSaveIssues_Click);
            // 
            // BtLoadIssues
            // 
            this.BtLoadIssues.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtLoadIssues.Image = ((System.Drawing.Image)(resources.GetObject("BtLoadIssues.Image")));
            this.BtLoadIssues.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtLoadIssues.Name = "BtLoadIssues";
            this.BtLoadIssues.Size = new System.Drawing.Size(21, 20);
            this.BtLoadIssues.ToolTipText = "Load issues file";
            this.BtLoadIssues.Click += new System.EventHandler(this.BtLoadIssues_Click);
            // 
            // lblListErrors
            // 
            this.lblListErrors.AutoEllipsis = true;
            this.lblListErrors.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblListErrors.Location = new System.Drawing.Point(0, 0);
            this.lblListErrors.Name = "lblListErrors";
            this.lblListErrors.Size = new System.Drawing.Size(409, 23);
            this.lblListErrors.TabIndex = 0;
            this.lblListErrors.Text = "Errors detection";
            this.lblListErrors.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter1.Location = new System.Drawing.Point(3, 318);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(409, 3);
            this.splitter1.TabIndex = 6;
            this.splitter1.TabStop = false;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Dock = System.Windows.Forms.DockStyle.Right;
            this.toolStrip3.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtLoadOriginalGeometry,
            this.BtEditPolygon,
            this.BtClearPolygons,
            this.BtRemoveSelectedPolygons,
            this.toolStripSeparator2,
            this.BtShowSelectedPolygons,
            this.BtUndrawSelectedPolygons,
            this.BtClearDrawedPolygs,
            this.toolStripSeparator1,
            this.BtGetInterferences,
            this.toolStripSeparator3,
            this.BtToExcel,
            this.BtImportFromExcel});
            this.toolStrip3.Location = new System.Drawing.Point(380, 28);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(32, 290);
            this.toolStrip3.TabIndex = 7;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // BtLoadOriginalGeometry
            // 
            this.BtLoadOriginalGeometry.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtLoadOriginalGeometry.Image = ((System.Drawing.Image)(resources.GetObject("BtLoadOriginalGeometry.Image")));
            this.BtLoadOriginalGeometry.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtLoadOriginalGeometry.Name = "BtLoadOriginalGeometry";
            this.BtLoadOriginalGeometry.Size = new System.Drawing.Size(29, 20);
            this.BtLoadOriginalGeometry.ToolTipText = "Load original geometry from drawing";
            this.BtLoadOriginalGeometry.Click += new System.EventHandler(this.BtLoadOriginalGeometry_Click);
            // 
            // BtEditPolygon
            // 
            this.BtEditPolygon.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtEditPolygon.Image = ((System.Drawing.Image)(resources.GetObject("BtEditPolygon.Image")));
            this.BtEditPolygon.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtEditPolygon.Name = "BtEditPolygon";
            this.BtEditPolygon.Size = new System.Drawing.Size(29, 20);
            this.BtEditPolygon.ToolTipText = "Edit selected polígon";
            this.BtEditPolygon.Click += new System.EventHandler(this.BtEditPolygon_Click);
            // 
            // BtClearPolygons
            // 
            this.BtClearPolygons.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtClearPolygons.Image = ((System.Drawing.Image)(resources.GetObject("BtClearPolygons.Image")));
            this.BtClearPolygons.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtClearPolygons.Name = "BtClearPolygons";
            this.BtClearPolygons.Size = new System.Drawing.Size(29, 20);
            this.BtClearPolygons.ToolTipText = "Delete all original stored polygons";
            this.BtClearPolygons.Click += new System.EventHandler(this.BtClearPolygons_Click);
            // 
            // BtRemoveSelectedPolygons
            // 
            this.BtRemoveSelectedPolygons.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtRemoveSelectedPolygons.Image = ((System.Drawing.Image)(resources.GetObject("BtRemoveSelectedPolygons.Image")));
            this.BtRemoveSelectedPolygons.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtRemoveSelectedPolygons.Name = "BtRemoveSelectedPolygons";
            this.BtRemoveSelectedPolygons.Size = new System.Drawing.Size(29, 20);
            this.BtRemoveSelectedPolygons.ToolTipText = "Remove selected polygons";
            this.BtRemoveSelectedPolygons.Click += new System.EventHandler(this.BtRemoveSelectedPolygons_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(29, 6);
            // 
            // BtShowSelectedPolygons
            // 
            this.BtShowSelectedPolygons.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtShowSelectedPolygons.Image = ((System.Drawing.Image)(resources.GetObject("BtShowSelectedPolygons.Image")));
            this.BtShowSelectedPolygons.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtShowSelectedPolygons.Name = "BtShowSelectedPolygons";
            this.BtShowSelectedPolygons.Size = new System.Drawing.Size(29, 20);
            this.BtShowSelectedPolygons.ToolTipText = "Show selected polygons";
            this.BtShowSelectedPolygons.Click += new System.EventHandler(this.BtShowSelectedPolygons_Click);
            // 
            // BtUndrawSelectedPolygons
            // 
            this.BtUndrawSelectedPolygons.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtUndrawSelectedPolygons.Image = ((System.Drawing.Image)(resources.GetObject("BtUndrawSelectedPolygons.Image")));
            this.BtUndrawSelectedPolygons.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtUndrawSelectedPolygons.Name = "BtUndrawSelectedPolygons";
            this.BtUndrawSelectedPolygons.Size = new System.Drawing.Size(29, 20);
            this.BtUndrawSelectedPolygons.ToolTipText = "Remove selected polygons from drawing";
            this.BtUndrawSelectedPolygons.Click += new System.EventHandler(this.BtUndrawSelectedPolygons_Click);
            // 
            // BtClearDrawedPolygs
            // 
            this.BtClearDrawedPolygs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtClearDrawedPolygs.Image = ((System.Drawing.Image)(resources.GetObject("BtClearDrawedPolygs.Image")));
            this.BtClearDrawedPolygs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtClearDrawedPolygs.Name = "BtClearDrawedPolygs";
            this.BtClearDrawedPolygs.Size = new System.Drawing.Size(29, 20);
            this.BtClearDrawedPolygs.ToolTipText = "Delete drawn polygons";
            this.BtClearDrawedPolygs.Click += new System.EventHandler(this.BtClearDrawedPolygs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(29, 6);
            // 
            // BtGetInterferences
            // 
            this.BtGetInterferences.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtGetInterferences.Image = ((System.Drawing.Image)(resources.GetObject("BtGetInterferences.Image")));
            this.BtGetInterferences.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtGetInterferences.Name = "BtGetInterferences";
            this.BtGetInterferences.Size = new System.Drawing.Size(29, 20);
            this.BtGetInterferences.ToolTipText = "Load duplicated polygons";
            this.BtGetInterferences.Click += new System.EventHandler(this.BtGetInterferences_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(29, 6);
            // 
            // BtToExcel
            // 
            this.BtToExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtToExcel.Image = ((System.Drawing.Image)(resources.GetObject("BtToExcel.Image")));
            this.BtToExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtToExcel.Name = "BtToExcel";
            this.BtToExcel.Size = new System.Drawing.Size(29, 20);
            this.BtToExcel.ToolTipText = "Export polygons list to Excel";
            this.BtToExcel.Click += new System.EventHandler(this.BtToExcel_Click);
            // 
            // BtImportFromExcel
            // 
            this.BtImportFromExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtImportFromExcel.Image = ((System.Drawing.Image)(resources.GetObject("BtImportFromExcel.Image")));
            this.BtImportFromExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtImportFromExcel.Name = "BtImportFromExcel";
            this.BtImportFromExcel.Size = new System.Drawing.Size(29, 20);
            this.BtImportFromExcel.ToolTipText = "Import data from Microsoft Excel";
            this.BtImportFromExcel.Click += new System.EventHandler(this.BtImportFromExcel_Click);
            // 
            // DtPolygons
            // 
            this.DtPolygons.AllowUserToAddRows = false;
            this.DtPolygons.AllowUserToDeleteRows = false;
            this.DtPolygons.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DtPolygons.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ORIGINAL_POLYGON_ID,
            this.LABEL_STRING,
            this.LABEL_X,
            this.LABEL_Y,
            this.LABEL_Z,
            this.AREA,
            this.PERIMETER});
            this.DtPolygons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DtPolygons.Location = new System.Drawing.Point(3, 28);
            this.DtPolygons.Name = "DtPolygons";
            this.DtPolygons.RowHeadersWidth = 25;
            this.DtPolygons.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DtPolygons.Size = new System.Drawing.Size(377, 290);
            this.DtPolygons.TabIndex = 8;
            this.DtPolygons.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DtPolygons_CellEndEdit);
            this.DtPolygons.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.DtPolygons_RowEnter);
            this.DtPolygons.SelectionChanged += new System.EventHandler(this.DtPolygons_SelectionChanged);
            // 
            // ORIGINAL_POLYGON_ID
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Format = "N0";
            dataGridViewCellStyle1.NullValue = null;
            this.ORIGINAL_POLYGON_ID.DefaultCellStyle = dataGridViewCellStyle1;
            this.ORIGINAL_POLYGON_ID.HeaderText = "Id";
            this.ORIGINAL_POLYGON_ID.Name = "ORIGINAL_POLYGON_ID";
            this.ORIGINAL_POLYGON_ID.ReadOnly = true;
            this.ORIGINAL_POLYGON_ID.Width = 50;
            // 
            // LABEL_STRING
            // 
            this.LABEL_STRING.HeaderText = "Label";
            this.LABEL_STRING.Name = "LABEL_STRING";
            // 
            // LABEL_X
            // 
            this.LABEL_X.HeaderText = "Coordenada X";
            this.LABEL_X.Name = "LABEL_X";
            this.LABEL_X.ReadOnly = true;
            this.LABEL_X.Visible = false;
            // 
            // LABEL_Y
            // 
            this.LABEL_Y.HeaderText = "Coordenada Y";
            this.LABEL_Y.Name = "LABEL_Y";
            this.LABEL_Y.ReadOnly = true;
            this.LABEL_Y.Visible = false;
            // 
            // LABEL_Z
            // 
            this.LABEL_Z.HeaderText = "Coordenada Z";
            this.LABEL_Z.Name = "LABEL_Z";
            this.LABEL_Z.ReadOnly = true;
            this.LABEL_Z.Visible = false;
            // 
            // AREA
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N2";
            dataGridViewCellStyle2.NullValue = "0";
            this.AREA.DefaultCellStyle = dataGridViewCellStyle2;
            this.AREA.HeaderText = "Area";
            this.AREA.Name = "AREA";
            this.AREA.ReadOnly = true;
            // 
            // PERIMETER
            // 
            this.PERIMETER.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.Format = "N2";
            dataGridViewCellStyle3.NullValue = "0";
            this.PERIMETER.DefaultCellStyle = dataGridViewCellStyle3;
            this.PERIMETER.HeaderText = "Perimeter";
            this.PERIMETER.Name = "PERIMETER";
            this.PERIMETER.ReadOnly = true;
            // 
            // CtrlOriginalGeometry
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DtPolygons);
            this.Controls.Add(this.toolStrip3);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelErrors);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Name = "CtrlOriginalGeometry";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(415, 500);
            this.Load += new System.EventHandler(this.CtrlOriginalGeometry_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelErrors.ResumeLayout(false);
            this.panelErrors.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtPolygons)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel lblMsg;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton BtRemarkPolygons;
        private System.Windows.Forms.ToolStripButton btReloadData;
        private System.Windows.Forms.Panel panelErrors;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private System.Windows.Forms.ToolStripButton BtShowError;
        private System.Windows.Forms.Label lblListErrors;
        private System.Windows.Forms.ToolStripButton BtOnlyErrors;
        private System.Windows.Forms.ToolStripButton BtClearListErrors;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.ListBox LstErrorsDetected;
        private System.Windows.Forms.ToolStripButton BtZoomToSelection;
        private System.Windows.Forms.ToolStripLabel lblLabelFilter;
        private System.Windows.Forms.ToolStripTextBox txtLabelFilter;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private System.Windows.Forms.DataGridView DtPolygons;
        private System.Windows.Forms.ToolStripButton BtLoadOriginalGeometry;
        private System.Windows.Forms.ToolStripButton BtEditPolygon;
        private System.Windows.Forms.ToolStripButton BtClearPolygons;
        private System.Windows.Forms.ToolStripButton BtRemoveSelectedPolygons;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton BtShowSelectedPolygons;
        private System.Windows.Forms.ToolStripButton BtUndrawSelectedPolygons;
        private System.Windows.Forms.ToolStripButton BtClearDrawedPolygs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton BtGetInterferences;
        private System.Windows.Forms.ToolStripButton BtToExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton BtImportFromExcel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton BtSaveIssues;
        private System.Windows.Forms.ToolStripButton BtLoadIssues;
        private System.Windows.Forms.DataGridViewTextBoxColumn ORIGINAL_POLYGON_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn LABEL_STRING;
        private System.Windows.Forms.DataGridViewTextBoxColumn LABEL_X;
        private System.Windows.Forms.DataGridViewTextBoxColumn LABEL_Y;
        private System.Windows.Forms.DataGridViewTextBoxColumn LABEL_Z;
        private System.Windows.Forms.DataGridViewTextBoxColumn AREA;
        private System.Windows.Forms.DataGridViewTextBoxColumn PERIMETER;
        private System.Windows.Forms.ToolStripButton BtSelectFromScreen;
    }
}
