namespace Parcels.forms
{
    partial class FrmListThemes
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmListThemes));
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblMsg = new System.Windows.Forms.Label();
            this.BtOK = new System.Windows.Forms.Button();
            this.LblThemes = new System.Windows.Forms.Label();
            this.LstThemes = new System.Windows.Forms.ListBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblMsg);
            this.panel1.Controls.Add(this.BtOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 269);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(358, 39);
            this.panel1.TabIndex = 0;
            // 
            // LblMsg
            // 
            this.LblMsg.AutoEllipsis = true;
            this.LblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblMsg.Location = new System.Drawing.Point(0, 0);
            this.LblMsg.Name = "LblMsg";
            this.LblMsg.Size = new System.Drawing.Size(288, 39);
            this.LblMsg.TabIndex = 4;
            this.LblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtOK
            // 
            this.BtOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtOK.FlatAppearance.BorderSize = 0;
            this.BtOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtOK.Image = ((System.Drawing.Image)(resources.GetObject("BtOK.Image")));
            this.BtOK.Location = new System.Drawing.Point(288, 0);
            this.BtOK.Name = "BtOK";
            this.BtOK.Size = new System.Drawing.Size(70, 39);
            this.BtOK.TabIndex = 17;
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // LblThemes
            // 
            this.LblThemes.AutoEllipsis = true;
            this.LblThemes.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblThemes.Location = new System.Drawing.Point(3, 3);
            this.LblThemes.Name = "LblThemes";
            this.LblThemes.Size = new System.Drawing.Size(358, 26);
            this.LblThemes.TabIndex = 1;
            this.LblThemes.Text = "Seleccione el tema";
            this.LblThemes.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LstThemes
            // 
            this.LstThemes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LstThemes.FormattingEnabled = true;
            this.LstThemes.IntegralHeight = false;
            this.LstThemes.Location = new System.Drawing.Point(3, 29);
            this.LstThemes.Name = "LstThemes";
            this.LstThemes.Size = new System.Drawing.Size(358, 240);
            this.LstThemes.TabIndex = 2;
            // 
            // FrmListThemes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(364, 311);
            this.Controls.Add(this.LstThemes);
            this.Controls.Add(this.LblThemes);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmListThemes";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Temas del proyecto";
            this.Load += new System.EventHandler(this.FrmListThemes_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LblMsg;
        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.Label LblThemes;
        private System.Windows.Forms.ListBox LstThemes;
    }
}
