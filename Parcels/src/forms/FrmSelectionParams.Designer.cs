namespace Parcels.forms
{
    partial class FrmSelectionParams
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSelectionParams));
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblMsg = new System.Windows.Forms.Label();
            this.BtOK = new System.Windows.Forms.Button();
            this.ChkManualSelection = new System.Windows.Forms.CheckBox();
            this.GrpLayers = new System.Windows.Forms.GroupBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.GrpObjectTypes = new System.Windows.Forms.GroupBox();
            this.LstObjectTypes = new System.Windows.Forms.CheckedListBox();
            this.LstLayers = new System.Windows.Forms.CheckedListBox();
            this.panel1.SuspendLayout();
            this.GrpLayers.SuspendLayout();
            this.GrpObjectTypes.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblMsg);
            this.panel1.Controls.Add(this.BtOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 249);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(458, 39);
            this.panel1.TabIndex = 1;
            // 
            // LblMsg
            // 
            this.LblMsg.AutoEllipsis = true;
            this.LblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblMsg.Location = new System.Drawing.Point(0, 0);
            this.LblMsg.Name = "LblMsg";
            this.LblMsg.Size = new System.Drawing.Size(388, 39);
            this.LblMsg.TabIndex = 4;
            this.LblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtOK
            // 
            this.BtOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtOK.FlatAppearance.BorderSize = 0;
            this.BtOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtOK.Image = ((System.Drawing.Image)(resources.GetObject("BtOK.Image")));
            this.BtOK.Location = new System.Drawing.Point(388, 0);
            this.BtOK.Name = "BtOK";
            this.BtOK.Size = new System.Drawing.Size(70, 39);
            this.BtOK.TabIndex = 17;
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // ChkManualSelection
            // 
            this.ChkManualSelection.AutoSize = true;
            this.ChkManualSelection.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ChkManualSelection.Location = new System.Drawing.Point(3, 232);
            this.ChkManualSelection.Name = "ChkManualSelection";
            this.ChkManualSelection.Size = new System.Drawing.Size(458, 17);
            this.ChkManualSelection.TabIndex = 5;
            this.ChkManualSelection.Text = "Select objects manually";
            this.ChkManualSelection.UseVisualStyleBackColor = true;
            // 
            // GrpLayers
            // 
            this.GrpLayers.Controls.Add(this.LstLayers);
            this.GrpLayers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GrpLayers.Location = new System.Drawing.Point(239, 3);
            this.GrpLayers.Name = "GrpLayers";
            this.GrpLayers.Size = new System.Drawing.Size(222, 229);
            this.GrpLayers.TabIndex = 8;
            this.GrpLayers.TabStop = false;
            this.GrpLayers.Text = "Layers";
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(236, 3);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 229);
            this.splitter1.TabIndex = 7;
            this.splitter1.TabStop = false;
            // 
            // GrpObjectTypes
            // 
            this.GrpObjectTypes.Controls.Add(this.LstObjectTypes);
            this.GrpObjectTypes.Dock = System.Windows.Forms.DockStyle.Left;
            this.GrpObjectTypes.Location = new System.Drawing.Point(3, 3);
            this.GrpObjectTypes.Name = "GrpObjectTypes";
            this.GrpObjectTypes.Size = new System.Drawing.Size(233, 229);
            this.GrpObjectTypes.TabIndex = 6;
            this.GrpObjectTypes.TabStop = false;
            this.GrpObjectTypes.Text = "Object types";
            // 
            // LstObjectTypes
            // 
            this.LstObjectTypes.BackColor = System.Drawing.SystemColors.Control;
            this.LstObjectTypes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LstObjectTypes.CheckOnClick = true;
            this.LstObjectTypes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LstObjectTypes.FormattingEnabled = true;
            this.LstObjectTypes.Location = new System.Drawing.Point(3, 16);
            this.LstObjectTypes.Name = "LstObjectTypes";
            this.LstObjectTypes.Size = new System.Drawing.Size(227, 210);
            this.LstObjectTypes.TabIndex = 0;
            // 
            // LstLayers
            // 
            this.LstLayers.BackColor = System.Drawing.SystemColors.Control;
            this.LstLayers.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LstLayers.CheckOnClick = true;
            this.LstLayers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LstLayers.FormattingEnabled = true;
            this.LstLayers.Location = new System.Drawing.Point(3, 16);
            this.LstLayers.Name = "LstLayers";
            this.LstLayers.Size = new System.Drawing.Size(216, 210);
            this.LstLayers.TabIndex = 1;
            // 
            // FrmSelectionParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 291);
            this.Controls.Add(this.GrpLayers);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.GrpObjectTypes);
            this.Controls.Add(this.ChkManualSelection);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(480, 330);
            this.Name = "FrmSelectionParams";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selection params";
            this.Load += new System.EventHandler(this.FrmSelectionParams_Load);
            this.panel1.ResumeLayout(false);
            this.GrpLayers.ResumeLayout(false);
            this.GrpObjectTypes.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LblMsg;
        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.CheckBox ChkManualSelection;
        private System.Windows.Forms.GroupBox GrpLayers;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.GroupBox GrpObjectTypes;
        private System.Windows.Forms.CheckedListBox LstObjectTypes;
        private System.Windows.Forms.CheckedListBox LstLayers;
    }
}
