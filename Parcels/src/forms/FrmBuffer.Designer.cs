namespace Parcels.forms
{
    partial class FrmBuffer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBuffer));
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblMsg = new System.Windows.Forms.Label();
            this.BtOK = new System.Windows.Forms.Button();
            this.LblOffsetWidth = new System.Windows.Forms.Label();
            this.TxtOffsetWidth = new System.Windows.Forms.TextBox();
            this.LblOffsetEndsPline = new System.Windows.Forms.Label();
            this.TxtOffsetEndsPline = new System.Windows.Forms.TextBox();
            this.LblLayerForOffsets = new System.Windows.Forms.Label();
            this.CmbLayerForOffsets = new System.Windows.Forms.ComboBox();
            this.ChkBufferClossed = new System.Windows.Forms.CheckBox();
            this.ChkDoubleSide = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblMsg);
            this.panel1.Controls.Add(this.BtOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 219);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(318, 39);
            this.panel1.TabIndex = 0;
            // 
            // LblMsg
            // 
            this.LblMsg.AutoEllipsis = true;
            this.LblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblMsg.Location = new System.Drawing.Point(0, 0);
            this.LblMsg.Name = "LblMsg";
            this.LblMsg.Size = new System.Drawing.Size(248, 39);
            this.LblMsg.TabIndex = 4;
            this.LblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtOK
            // 
            this.BtOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtOK.FlatAppearance.BorderSize = 0;
            this.BtOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtOK.Image = ((System.Drawing.Image)(resources.GetObject("BtOK.Image")));
            this.BtOK.Location = new System.Drawing.Point(248, 0);
            this.BtOK.Name = "BtOK";
            this.BtOK.Size = new System.Drawing.Size(70, 39);
            this.BtOK.TabIndex = 17;
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // LblOffsetWidth
            // 
            this.LblOffsetWidth.AutoEllipsis = true;
            this.LblOffsetWidth.Location = new System.Drawing.Point(20, 12);
            this.LblOffsetWidth.Name = "LblOffsetWidth";
            this.LblOffsetWidth.Size = new System.Drawing.Size(280, 22);
            this.LblOffsetWidth.TabIndex = 6;
            this.LblOffsetWidth.Text = "Ancho del buffer";
            this.LblOffsetWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtOffsetWidth
            // 
            this.TxtOffsetWidth.Location = new System.Drawing.Point(23, 37);
            this.TxtOffsetWidth.Name = "TxtOffsetWidth";
            this.TxtOffsetWidth.Size = new System.Drawing.Size(120, 20);
            this.TxtOffsetWidth.TabIndex = 1;
            this.TxtOffsetWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtNumber_KeyPress);
            // 
            // LblOffsetEndsPline
            // 
            this.LblOffsetEndsPline.AutoEllipsis = true;
            this.LblOffsetEndsPline.Location = new System.Drawing.Point(20, 61);
            this.LblOffsetEndsPline.Name = "LblOffsetEndsPline";
            this.LblOffsetEndsPline.Size = new System.Drawing.Size(280, 22);
            this.LblOffsetEndsPline.TabIndex = 7;
            this.LblOffsetEndsPline.Text = "Prolongar los extremos de la polilínea";
            this.LblOffsetEndsPline.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtOffsetEndsPline
            // 
            this.TxtOffsetEndsPline.Location = new System.Drawing.Point(23, 86);
            this.TxtOffsetEndsPline.Name = "TxtOffsetEndsPline";
            this.TxtOffsetEndsPline.Size = new System.Drawing.Size(120, 20);
            this.TxtOffsetEndsPline.TabIndex = 2;
            this.TxtOffsetEndsPline.Text = "0";
            this.TxtOffsetEndsPline.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtNumber_KeyPress);
            // 
            // LblLayerForOffsets
            // 
            this.LblLayerForOffsets.AutoEllipsis = true;
            this.LblLayerForOffsets.Location = new System.Drawing.Point(20, 110);
            this.LblLayerForOffsets.Name = "LblLayerForOffsets";
            this.LblLayerForOffsets.Size = new System.Drawing.Size(280, 22);
            this.LblLayerForOffsets.TabIndex = 8;
            this.LblLayerForOffsets.Text = "Capa para el buffer";
            this.LblLayerForOffsets.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CmbLayerForOffsets
            // 
            this.CmbLayerForOffsets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbLayerForOffsets.FormattingEnabled = true;
            this.CmbLayerForOffsets.Location = new System.Drawing.Point(23, 135);
            this.CmbLayerForOffsets.Name = "CmbLayerForOffsets";
            this.CmbLayerForOffsets.Size = new System.Drawing.Size(277, 21);
            this.CmbLayerForOffsets.TabIndex = 3;
            // 
            // ChkBufferClossed
            // 
            this.ChkBufferClossed.AutoSize = true;
            this.ChkBufferClossed.Location = new System.Drawing.Point(23, 168);
            this.ChkBufferClossed.Name = "ChkBufferClossed";
            this.ChkBufferClossed.Size = new System.Drawing.Size(100, 17);
            this.ChkBufferClossed.TabIndex = 4;
            this.ChkBufferClossed.Text = "Cerrar el buffer";
            this.ChkBufferClossed.UseVisualStyleBackColor = true;
            // 
            // ChkDoubleSide
            // 
            this.ChkDoubleSide.AutoSize = true;
            this.ChkDoubleSide.Location = new System.Drawing.Point(23, 192);
            this.ChkDoubleSide.Name = "ChkDoubleSide";
            this.ChkDoubleSide.Size = new System.Drawing.Size(100, 17);
            this.ChkDoubleSide.TabIndex = 5;
            this.ChkDoubleSide.Text = "Ambos lados";
            this.ChkDoubleSide.UseVisualStyleBackColor = true;
            // 
            // FrmBuffer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 261);
            this.Controls.Add(this.ChkDoubleSide);
            this.Controls.Add(this.ChkBufferClossed);
            this.Controls.Add(this.CmbLayerForOffsets);
            this.Controls.Add(this.LblLayerForOffsets);
            this.Controls.Add(this.TxtOffsetEndsPline);
            this.Controls.Add(this.LblOffsetEndsPline);
            this.Controls.Add(this.TxtOffsetWidth);
            this.Controls.Add(this.LblOffsetWidth);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBuffer";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Parámetros del buffer";
            this.Load += new System.EventHandler(this.FrmBuffer_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LblMsg;
        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.Label LblOffsetWidth;
        private System.Windows.Forms.TextBox TxtOffsetWidth;
        private System.Windows.Forms.Label LblOffsetEndsPline;
        private System.Windows.Forms.TextBox TxtOffsetEndsPline;
        private System.Windows.Forms.Label LblLayerForOffsets;
        private System.Windows.Forms.ComboBox CmbLayerForOffsets;
        private System.Windows.Forms.CheckBox ChkBufferClossed;
        private System.Windows.Forms.CheckBox ChkDoubleSide;
    }
}
