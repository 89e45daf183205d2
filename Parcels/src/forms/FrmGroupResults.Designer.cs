namespace Parcels.forms
{
    partial class FrmGroupResults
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGroupResults));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblMsg = new System.Windows.Forms.Label();
            this.BtOK = new System.Windows.Forms.Button();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.BtToExcel = new System.Windows.Forms.ToolStripButton();
            this.DtGroupResults = new System.Windows.Forms.DataGridView();
            this.GROUP_ORIGINAL_POLYGON_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GROUP_ORIGINAL_LABEL_STRING = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GROUP_NUM_RESULTS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.GROUP_TOTAL = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtGroupResults)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblMsg);
            this.panel1.Controls.Add(this.BtOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 319);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 39);
            this.panel1.TabIndex = 0;
            // 
            // LblMsg
            // 
            this.LblMsg.AutoEllipsis = true;
            this.LblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblMsg.Location = new System.Drawing.Point(0, 0);
            this.LblMsg.Name = "LblMsg";
            this.LblMsg.Size = new System.Drawing.Size(448, 39);
            this.LblMsg.TabIndex = 4;
            this.LblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtOK
            // 
            this.BtOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtOK.FlatAppearance.BorderSize = 0;
            this.BtOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtOK.Image = ((System.Drawing.Image)(resources.GetObject("BtOK.Image")));
            this.BtOK.Location = new System.Drawing.Point(448, 0);
            this.BtOK.Name = "BtOK";
            this.BtOK.Size = new System.Drawing.Size(70, 39);
            this.BtOK.TabIndex = 17;
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.BtToExcel});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(518, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // BtToExcel
            // 
            this.BtToExcel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BtToExcel.Image = ((System.Drawing.Image)(resources.GetObject("BtToExcel.Image")));
            this.BtToExcel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BtToExcel.Name = "BtToExcel";
            this.BtToExcel.Size = new System.Drawing.Size(23, 22);
            this.BtToExcel.ToolTipText = "Export grouped results to Excel";
            this.BtToExcel.Click += new System.EventHandler(this.BtToExcel_Click);
            // 
            // DtGroupResults
            // 
            this.DtGroupResults.AllowUserToAddRows = false;
            this.DtGroupResults.AllowUserToDeleteRows = false;
            this.DtGroupResults.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.DtGroupResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DtGroupResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.GROUP_ORIGINAL_POLYGON_ID,
            this.GROUP_ORIGINAL_LABEL_STRING,
            this.GROUP_NUM_RESULTS,
            this.GROUP_TOTAL});
            this.DtGroupResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DtGroupResults.Location = new System.Drawing.Point(3, 28);
            this.DtGroupResults.Name = "DtGroupResults";
            this.DtGroupResults.ReadOnly = true;
            this.DtGroupResults.RowHeadersWidth = 25;
            this.DtGroupResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DtGroupResults.Size = new System.Drawing.Size(518, 291);
            this.DtGroupResults.TabIndex = 2;
            // 
            // GROUP_ORIGINAL_POLYGON_ID
            // 
            this.GROUP_ORIGINAL_POLYGON_ID.HeaderText = "Original polygon Id";
            this.GROUP_ORIGINAL_POLYGON_ID.Name = "GROUP_ORIGINAL_POLYGON_ID";
            this.GROUP_ORIGINAL_POLYGON_ID.ReadOnly = true;
            // 
            // GROUP_ORIGINAL_LABEL_STRING
            // 
            this.GROUP_ORIGINAL_LABEL_STRING.HeaderText = "Label original polygon";
            this.GROUP_ORIGINAL_LABEL_STRING.Name = "GROUP_ORIGINAL_LABEL_STRING";
            this.GROUP_ORIGINAL_LABEL_STRING.ReadOnly = true;
            // 
            // GROUP_NUM_RESULTS
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.GROUP_NUM_RESULTS.DefaultCellStyle = dataGridViewCellStyle1;
            this.GROUP_NUM_RESULTS.HeaderText = "Number of results";
            this.GROUP_NUM_RESULTS.Name = "GROUP_NUM_RESULTS";
            this.GROUP_NUM_RESULTS.ReadOnly = true;
            // 
            // GROUP_TOTAL
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N2";
            dataGridViewCellStyle2.NullValue = "0";
            this.GROUP_TOTAL.DefaultCellStyle = dataGridViewCellStyle2;
            this.GROUP_TOTAL.HeaderText = "Total";
            this.GROUP_TOTAL.Name = "GROUP_TOTAL";
            this.GROUP_TOTAL.ReadOnly = true;
            // 
            // FrmGroupResults
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(524, 361);
            this.Controls.Add(this.DtGroupResults);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGroupResults";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Resultados agrupados por parcela";
            this.Load += new System.EventHandler(this.FrmGroupResults_Load);
            this.panel1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DtGroupResults)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LblMsg;
        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton BtToExcel;
        private System.Windows.Forms.DataGridView DtGroupResults;
        private System.Windows.Forms.DataGridViewTextBoxColumn GROUP_ORIGINAL_POLYGON_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn GROUP_ORIGINAL_LABEL_STRING;
        private System.Windows.Forms.DataGridViewTextBoxColumn GROUP_NUM_RESULTS;
        private System.Windows.Forms.DataGridViewTextBoxColumn GROUP_TOTAL;
    }
}
