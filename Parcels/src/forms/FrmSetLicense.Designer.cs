namespace Parcels.forms
{
    partial class FrmSetLicense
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSetLicense));
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblMsg = new System.Windows.Forms.Label();
            this.BtOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.LblHardwareKey = new System.Windows.Forms.Label();
            this.TxtHardwareKey = new System.Windows.Forms.TextBox();
            this.LblMailForLics = new System.Windows.Forms.Label();
            this.TxtMailForLics = new System.Windows.Forms.TextBox();
            this.LblLicenseFile = new System.Windows.Forms.Label();
            this.TxtLicenseFile = new System.Windows.Forms.TextBox();
            this.BtSearchLicenseFile = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblMsg);
            this.panel1.Controls.Add(this.BtOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 169);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(458, 39);
            this.panel1.TabIndex = 0;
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
            // LblHardwareKey
            // 
            this.LblHardwareKey.AutoEllipsis = true;
            this.LblHardwareKey.Location = new System.Drawing.Point(20, 12);
            this.LblHardwareKey.Name = "LblHardwareKey";
            this.LblHardwareKey.Size = new System.Drawing.Size(420, 22);
            this.LblHardwareKey.TabIndex = 5;
            this.LblHardwareKey.Text = "Clave de hardware";
            this.LblHardwareKey.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtHardwareKey
            // 
            this.TxtHardwareKey.Location = new System.Drawing.Point(23, 37);
            this.TxtHardwareKey.Name = "TxtHardwareKey";
            this.TxtHardwareKey.ReadOnly = true;
            this.TxtHardwareKey.Size = new System.Drawing.Size(417, 20);
            this.TxtHardwareKey.TabIndex = 1;
            // 
            // LblMailForLics
            // 
            this.LblMailForLics.AutoEllipsis = true;
            this.LblMailForLics.Location = new System.Drawing.Point(20, 60);
            this.LblMailForLics.Name = "LblMailForLics";
            this.LblMailForLics.Size = new System.Drawing.Size(420, 22);
            this.LblMailForLics.TabIndex = 6;
            this.LblMailForLics.Text = "Solicite la licencia en";
            this.LblMailForLics.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtMailForLics
            // 
            this.TxtMailForLics.Location = new System.Drawing.Point(23, 85);
            this.TxtMailForLics.Name = "TxtMailForLics";
            this.TxtMailForLics.ReadOnly = true;
            this.TxtMailForLics.Size = new System.Drawing.Size(417, 20);
            this.TxtMailForLics.TabIndex = 2;
            // 
            // LblLicenseFile
            // 
            this.LblLicenseFile.AutoEllipsis = true;
            this.LblLicenseFile.Location = new System.Drawing.Point(20, 108);
            this.LblLicenseFile.Name = "LblLicenseFile";
            this.LblLicenseFile.Size = new System.Drawing.Size(420, 22);
            this.LblLicenseFile.TabIndex = 7;
            this.LblLicenseFile.Text = "Archivo de licencia";
            this.LblLicenseFile.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtLicenseFile
            // 
            this.TxtLicenseFile.Location = new System.Drawing.Point(23, 133);
            this.TxtLicenseFile.Name = "TxtLicenseFile";
            this.TxtLicenseFile.ReadOnly = true;
            this.TxtLicenseFile.Size = new System.Drawing.Size(384, 20);
            this.TxtLicenseFile.TabIndex = 3;
            // 
            // BtSearchLicenseFile
            // 
            this.BtSearchLicenseFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtSearchLicenseFile.Location = new System.Drawing.Point(413, 132);
            this.BtSearchLicenseFile.Name = "BtSearchLicenseFile";
            this.BtSearchLicenseFile.Size = new System.Drawing.Size(27, 22);
            this.BtSearchLicenseFile.TabIndex = 4;
            this.BtSearchLicenseFile.Text = "...";
            this.BtSearchLicenseFile.UseVisualStyleBackColor = true;
            this.BtSearchLicenseFile.Click += new System.EventHandler(this.BtSearchLicenseFile_Click);
            // 
            // FrmSetLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 211);
            this.Controls.Add(this.BtSearchLicenseFile);
            this.Controls.Add(this.TxtLicenseFile);
            this.Controls.Add(this.LblLicenseFile);
            this.Controls.Add(this.TxtMailForLics);
            this.Controls.Add(this.LblMailForLics);
            this.Controls.Add(this.TxtHardwareKey);
            this.Controls.Add(this.LblHardwareKey);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmSetLicense";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Licencia";
            this.Load += new System.EventHandler(this.FrmSetLicense_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LblMsg;
        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label LblHardwareKey;
        private System.Windows.Forms.TextBox TxtHardwareKey;
        private System.Windows.Forms.Label LblMailForLics;
        private System.Windows.Forms.TextBox TxtMailForLics;
        private System.Windows.Forms.Label LblLicenseFile;
        private System.Windows.Forms.TextBox TxtLicenseFile;
        private System.Windows.Forms.Button BtSearchLicenseFile;
    }
}
