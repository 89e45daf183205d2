namespace Parcels.forms
{
    partial class FrmRelabel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmRelabel));
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblMsg = new System.Windows.Forms.Label();
            this.BtOK = new System.Windows.Forms.Button();
            this.LblPrefix = new System.Windows.Forms.Label();
            this.TxtPrefix = new System.Windows.Forms.TextBox();
            this.TxtSufix = new System.Windows.Forms.TextBox();
            this.LblSufix = new System.Windows.Forms.Label();
            this.TxtDigits = new System.Windows.Forms.TextBox();
            this.LblDigits = new System.Windows.Forms.Label();
            this.TxtInitialValue = new System.Windows.Forms.TextBox();
            this.LblInitialValue = new System.Windows.Forms.Label();
            this.LblSample = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblMsg);
            this.panel1.Controls.Add(this.BtOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 89);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(436, 39);
            this.panel1.TabIndex = 1;
            // 
            // LblMsg
            // 
            this.LblMsg.AutoEllipsis = true;
            this.LblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblMsg.Location = new System.Drawing.Point(0, 0);
            this.LblMsg.Name = "LblMsg";
            this.LblMsg.Size = new System.Drawing.Size(366, 39);
            this.LblMsg.TabIndex = 4;
            this.LblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtOK
            // 
            this.BtOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtOK.FlatAppearance.BorderSize = 0;
            this.BtOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtOK.Image = ((System.Drawing.Image)(resources.GetObject("BtOK.Image")));
            this.BtOK.Location = new System.Drawing.Point(366, 0);
            this.BtOK.Name = "BtOK";
            this.BtOK.Size = new System.Drawing.Size(70, 39);
            this.BtOK.TabIndex = 17;
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // LblPrefix
            // 
            this.LblPrefix.AutoEllipsis = true;
            this.LblPrefix.Location = new System.Drawing.Point(6, 12);
            this.LblPrefix.Name = "LblPrefix";
            this.LblPrefix.Size = new System.Drawing.Size(83, 22);
            this.LblPrefix.TabIndex = 4;
            this.LblPrefix.Text = "Prefijo";
            this.LblPrefix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtPrefix
            // 
            this.TxtPrefix.Location = new System.Drawing.Point(95, 14);
            this.TxtPrefix.Name = "TxtPrefix";
            this.TxtPrefix.Size = new System.Drawing.Size(100, 20);
            this.TxtPrefix.TabIndex = 5;
            this.TxtPrefix.TextChanged += new System.EventHandler(this.TxtPrefix_TextChanged);
            // 
            // TxtSufix
            // 
            this.TxtSufix.Location = new System.Drawing.Point(95, 40);
            this.TxtSufix.Name = "TxtSufix";
            this.TxtSufix.Size = new System.Drawing.Size(100, 20);
            this.TxtSufix.TabIndex = 7;
            this.TxtSufix.TextChanged += new System.EventHandler(this.TxtSufix_TextChanged);
            // 
            // LblSufix
            // 
            this.LblSufix.AutoEllipsis = true;
            this.LblSufix.Location = new System.Drawing.Point(6, 38);
            this.LblSufix.Name = "LblSufix";
            this.LblSufix.Size = new System.Drawing.Size(83, 22);
            this.LblSufix.TabIndex = 6;
            this.LblSufix.Text = "Sufijo";
            this.LblSufix.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtDigits
            // 
            this.TxtDigits.Location = new System.Drawing.Point(329, 14);
            this.TxtDigits.Name = "TxtDigits";
            this.TxtDigits.Size = new System.Drawing.Size(100, 20);
            this.TxtDigits.TabIndex = 9;
            this.TxtDigits.Text = "0";
            this.TxtDigits.TextChanged += new System.EventHandler(this.TxtDigits_TextChanged);
            this.TxtDigits.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtDigits_KeyPress);
            // 
            // LblDigits
            // 
            this.LblDigits.AutoEllipsis = true;
            this.LblDigits.Location = new System.Drawing.Point(210, 12);
            this.LblDigits.Name = "LblDigits";
            this.LblDigits.Size = new System.Drawing.Size(113, 22);
            this.LblDigits.TabIndex = 8;
            this.LblDigits.Text = "Longitud del valor";
            this.LblDigits.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtInitialValue
            // 
            this.TxtInitialValue.Location = new System.Drawing.Point(329, 40);
            this.TxtInitialValue.Name = "TxtInitialValue";
            this.TxtInitialValue.Size = new System.Drawing.Size(100, 20);
            this.TxtInitialValue.TabIndex = 11;
            this.TxtInitialValue.Text = "1";
            this.TxtInitialValue.TextChanged += new System.EventHandler(this.TxtInitialValue_TextChanged);
            this.TxtInitialValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtInitialValue_KeyPress);
            // 
            // LblInitialValue
            // 
            this.LblInitialValue.AutoEllipsis = true;
            this.LblInitialValue.Location = new System.Drawing.Point(210, 38);
            this.LblInitialValue.Name = "LblInitialValue";
            this.LblInitialValue.Size = new System.Drawing.Size(113, 22);
            this.LblInitialValue.TabIndex = 10;
            this.LblInitialValue.Text = "Valor inicial";
            this.LblInitialValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblSample
            // 
            this.LblSample.AutoEllipsis = true;
            this.LblSample.Location = new System.Drawing.Point(9, 66);
            this.LblSample.Name = "LblSample";
            this.LblSample.Size = new System.Drawing.Size(420, 23);
            this.LblSample.TabIndex = 12;
            this.LblSample.Text = "label1";
            this.LblSample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FrmRelabel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(442, 131);
            this.Controls.Add(this.LblSample);
            this.Controls.Add(this.TxtInitialValue);
            this.Controls.Add(this.LblInitialValue);
            this.Controls.Add(this.TxtDigits);
            this.Controls.Add(this.LblDigits);
            this.Controls.Add(this.TxtSufix);
            this.Controls.Add(this.LblSufix);
            this.Controls.Add(this.TxtPrefix);
            this.Controls.Add(this.LblPrefix);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRelabel";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Composición de etiquetas";
            this.Load += new System.EventHandler(this.FrmRelabel_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LblMsg;
        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.Label LblPrefix;
        private System.Windows.Forms.TextBox TxtPrefix;
        private System.Windows.Forms.TextBox TxtSufix;
        private System.Windows.Forms.Label LblSufix;
        private System.Windows.Forms.TextBox TxtDigits;
        private System.Windows.Forms.Label LblDigits;
        private System.Windows.Forms.TextBox TxtInitialValue;
        private System.Windows.Forms.Label LblInitialValue;
        private System.Windows.Forms.Label LblSample;
    }
}
