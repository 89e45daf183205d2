namespace Parcels.forms
{
    partial class FrmTheme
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmTheme));
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblMsg = new System.Windows.Forms.Label();
            this.BtOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.LblThemeName = new System.Windows.Forms.Label();
            this.TxtThemeName = new System.Windows.Forms.TextBox();
            this.LblThemeDescription = new System.Windows.Forms.Label();
            this.TxtDescription = new System.Windows.Forms.TextBox();
            this.LblGeomType = new System.Windows.Forms.Label();
            this.CmbGeomType = new System.Windows.Forms.ComboBox();
            this.LblGeomLayer = new System.Windows.Forms.Label();
            this.TxtGeomLayer = new System.Windows.Forms.TextBox();
            this.lblGeomLayerColour = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblGeomLayerColourRes = new System.Windows.Forms.Label();
            this.BtGeomLayerColour = new System.Windows.Forms.Button();
            this.LblGeomLayerLabel = new System.Windows.Forms.Label();
            this.TxtGeomLayerLabel = new System.Windows.Forms.TextBox();
            this.lblGeomLayerLabelColour = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblGeomLayerLabelColourRes = new System.Windows.Forms.Label();
            this.BtGeomLayerLabelColour = new System.Windows.Forms.Button();
            this.LblResultsLayer = new System.Windows.Forms.Label();
            this.TxtResultsLayer = new System.Windows.Forms.TextBox();
            this.lblResultsLayerColour = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.lblResultsLayerColourRes = new System.Windows.Forms.Label();
            this.BtResultsLayerColour = new System.Windows.Forms.Button();
            this.LblResultsLayerLabel = new System.Windows.Forms.Label();
            this.TxtResultsLayerLabel = new System.Windows.Forms.TextBox();
            this.lblResultsLayerLabelColour = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lblResultsLayerLabelColourRes = new System.Windows.Forms.Label();
            this.BtResultsLayerLabelColour = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblMsg);
            this.panel1.Controls.Add(this.BtOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 216);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(614, 39);
            this.panel1.TabIndex = 0;
            // 
            // LblMsg
            // 
            this.LblMsg.AutoEllipsis = true;
            this.LblMsg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblMsg.Location = new System.Drawing.Point(0, 0);
            this.LblMsg.Name = "LblMsg";
            this.LblMsg.Size = new System.Drawing.Size(544, 39);
            this.LblMsg.TabIndex = 4;
            this.LblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtOK
            // 
            this.BtOK.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtOK.FlatAppearance.BorderSize = 0;
            this.BtOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtOK.Image = ((System.Drawing.Image)(resources.GetObject("BtOK.Image")));
            this.BtOK.Location = new System.Drawing.Point(544, 0);
            this.BtOK.Name = "BtOK";
            this.BtOK.Size = new System.Drawing.Size(70, 39);
            this.BtOK.TabIndex = 17;
            this.toolTip1.SetToolTip(this.BtOK, "Guardar los datos del tema");
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // LblThemeName
            // 
            this.LblThemeName.AutoEllipsis = true;
            this.LblThemeName.Location = new System.Drawing.Point(20, 12);
            this.LblThemeName.Name = "LblThemeName";
            this.LblThemeName.Size = new System.Drawing.Size(179, 22);
            this.LblThemeName.TabIndex = 20;
            this.LblThemeName.Text = "Nombre del tema";
            this.LblThemeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtThemeName
            // 
            this.TxtThemeName.Location = new System.Drawing.Point(23, 37);
            this.TxtThemeName.MaxLength = 64;
            this.TxtThemeName.Name = "TxtThemeName";
            this.TxtThemeName.Size = new System.Drawing.Size(262, 20);
            this.TxtThemeName.TabIndex = 1;
            // 
            // LblThemeDescription
            // 
            this.LblThemeDescription.AutoEllipsis = true;
            this.LblThemeDescription.Location = new System.Drawing.Point(20, 61);
            this.LblThemeDescription.Name = "LblThemeDescription";
            this.LblThemeDescription.Size = new System.Drawing.Size(179, 22);
            this.LblThemeDescription.TabIndex = 21;
            this.LblThemeDescription.Text = "Descripción";
            this.LblThemeDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtDescription
            // 
            this.TxtDescription.Location = new System.Drawing.Point(23, 86);
            this.TxtDescription.MaxLength = 128;
            this.TxtDescription.Multiline = true;
            this.TxtDescription.Name = "TxtDescription";
            this.TxtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtDescription.Size = new System.Drawing.Size(262, 69);
            this.TxtDescription.TabIndex = 2;
            // 
            // LblGeomType
            // 
            this.LblGeomType.AutoEllipsis = true;
            this.LblGeomType.Location = new System.Drawing.Point(20, 158);
            this.LblGeomType.Name = "LblGeomType";
            this.LblGeomType.Size = new System.Drawing.Size(179, 22);
            this.LblGeomType.TabIndex = 22;
            this.LblGeomType.Text = "Tipo de geometría";
            this.LblGeomType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CmbGeomType
            // 
            this.CmbGeomType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbGeomType.FormattingEnabled = true;
            this.CmbGeomType.Location = new System.Drawing.Point(23, 183);
            this.CmbGeomType.Name = "CmbGeomType";
            this.CmbGeomType.Size = new System.Drawing.Size(262, 21);
            this.CmbGeomType.TabIndex = 3;
            // 
            // LblGeomLayer
            // 
            this.LblGeomLayer.AutoEllipsis = true;
            this.LblGeomLayer.Location = new System.Drawing.Point(302, 12);
            this.LblGeomLayer.Name = "LblGeomLayer";
            this.LblGeomLayer.Size = new System.Drawing.Size(259, 22);
            this.LblGeomLayer.TabIndex = 30;
            this.LblGeomLayer.Text = "Capa de la geometría del tema";
            this.LblGeomLayer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtGeomLayer
            // 
            this.TxtGeomLayer.Location = new System.Drawing.Point(305, 37);
            this.TxtGeomLayer.MaxLength = 64;
            this.TxtGeomLayer.Name = "TxtGeomLayer";
            this.TxtGeomLayer.Size = new System.Drawing.Size(201, 20);
            this.TxtGeomLayer.TabIndex = 5;
            // 
            // lblGeomLayerColour
            // 
            this.lblGeomLayerColour.AutoEllipsis = true;
            this.lblGeomLayerColour.Location = new System.Drawing.Point(507, 35);
            this.lblGeomLayerColour.Name = "lblGeomLayerColour";
            this.lblGeomLayerColour.Size = new System.Drawing.Size(48, 22);
            this.lblGeomLayerColour.TabIndex = 31;
            this.lblGeomLayerColour.Text = "Colour";
            this.lblGeomLayerColour.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblGeomLayerColourRes);
            this.panel2.Controls.Add(this.BtGeomLayerColour);
            this.panel2.Location = new System.Drawing.Point(561, 35);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(53, 22);
            this.panel2.TabIndex = 32;
            // 
            // lblGeomLayerColourRes
            // 
            this.lblGeomLayerColourRes.AutoEllipsis = true;
            this.lblGeomLayerColourRes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblGeomLayerColourRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGeomLayerColourRes.Location = new System.Drawing.Point(0, 0);
            this.lblGeomLayerColourRes.Name = "lblGeomLayerColourRes";
            this.lblGeomLayerColourRes.Size = new System.Drawing.Size(26, 22);
            this.lblGeomLayerColourRes.TabIndex = 2;
            // 
            // BtGeomLayerColour
            // 
            this.BtGeomLayerColour.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtGeomLayerColour.BackgroundImage")));
            this.BtGeomLayerColour.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BtGeomLayerColour.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtGeomLayerColour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtGeomLayerColour.Location = new System.Drawing.Point(26, 0);
            this.BtGeomLayerColour.Name = "BtGeomLayerColour";
            this.BtGeomLayerColour.Size = new System.Drawing.Size(27, 22);
            this.BtGeomLayerColour.TabIndex = 6;
            this.BtGeomLayerColour.UseVisualStyleBackColor = true;
            this.BtGeomLayerColour.Click += new System.EventHandler(this.BtGeomLayerColour_Click);
            // 
            // LblGeomLayerLabel
            // 
            this.LblGeomLayerLabel.AutoEllipsis = true;
            this.LblGeomLayerLabel.Location = new System.Drawing.Point(302, 61);
            this.LblGeomLayerLabel.Name = "LblGeomLayerLabel";
            this.LblGeomLayerLabel.Size = new System.Drawing.Size(259, 22);
            this.LblGeomLayerLabel.TabIndex = 33;
            this.LblGeomLayerLabel.Text = "Capa de las etiquetas de la geometría";
            this.LblGeomLayerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtGeomLayerLabel
            // 
            this.TxtGeomLayerLabel.Location = new System.Drawing.Point(305, 86);
            this.TxtGeomLayerLabel.MaxLength = 64;
            this.TxtGeomLayerLabel.Name = "TxtGeomLayerLabel";
            this.TxtGeomLayerLabel.Size = new System.Drawing.Size(201, 20);
            this.TxtGeomLayerLabel.TabIndex = 7;
            // 
            // lblGeomLayerLabelColour
            // 
            this.lblGeomLayerLabelColour.AutoEllipsis = true;
            this.lblGeomLayerLabelColour.Location = new System.Drawing.Point(507, 84);
            this.lblGeomLayerLabelColour.Name = "lblGeomLayerLabelColour";
            this.lblGeomLayerLabelColour.Size = new System.Drawing.Size(48, 22);
            this.lblGeomLayerLabelColour.TabIndex = 34;
            this.lblGeomLayerLabelColour.Text = "Colour";
            this.lblGeomLayerLabelColour.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblGeomLayerLabelColourRes);
            this.panel3.Controls.Add(this.BtGeomLayerLabelColour);
            this.panel3.Location = new System.Drawing.Point(561, 84);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(53, 22);
            this.panel3.TabIndex = 35;
            // 
            // lblGeomLayerLabelColourRes
            // 
            this.lblGeomLayerLabelColourRes.AutoEllipsis = true;
            this.lblGeomLayerLabelColourRes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblGeomLayerLabelColourRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGeomLayerLabelColourRes.Location = new System.Drawing.Point(0, 0);
            this.lblGeomLayerLabelColourRes.Name = "lblGeomLayerLabelColourRes";
            this.lblGeomLayerLabelColourRes.Size = new System.Drawing.Size(26, 22);
            this.lblGeomLayerLabelColourRes.TabIndex = 2;
            // 
            // BtGeomLayerLabelColour
            // 
            this.BtGeomLayerLabelColour.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtGeomLayerLabelColour.BackgroundImage")));
            this.BtGeomLayerLabelColour.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BtGeomLayerLabelColour.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtGeomLayerLabelColour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtGeomLayerLabelColour.Location = new System.Drawing.Point(26, 0);
            this.BtGeomLayerLabelColour.Name = "BtGeomLayerLabelColour";
            this.BtGeomLayerLabelColour.Size = new System.Drawing.Size(27, 22);
            this.BtGeomLayerLabelColour.TabIndex = 8;
            this.BtGeomLayerLabelColour.UseVisualStyleBackColor = true;
            this.BtGeomLayerLabelColour.Click += new System.EventHandler(this.BtGeomLayerLabelColour_Click);
            // 
            // LblResultsLayer
            // 
            this.LblResultsLayer.AutoEllipsis = true;
            this.LblResultsLayer.Location = new System.Drawing.Point(302, 110);
            this.LblResultsLayer.Name = "LblResultsLayer";
            this.LblResultsLayer.Size = new System.Drawing.Size(259, 22);
            this.LblResultsLayer.TabIndex = 36;
            this.LblResultsLayer.Text = "Capa de resultados";
            this.LblResultsLayer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtResultsLayer
            // 
            this.TxtResultsLayer.Location = new System.Drawing.Point(305, 135);
            this.TxtResultsLayer.MaxLength = 64;
            this.TxtResultsLayer.Name = "TxtResultsLayer";
            this.TxtResultsLayer.Size = new System.Drawing.Size(201, 20);
            this.TxtResultsLayer.TabIndex = 9;
            // 
            // lblResultsLayerColour
            // 
            this.lblResultsLayerColour.AutoEllipsis = true;
            this.lblResultsLayerColour.Location = new System.Drawing.Point(507, 133);
            this.lblResultsLayerColour.Name = "lblResultsLayerColour";
            this.lblResultsLayerColour.Size = new System.Drawing.Size(48, 22);
            this.lblResultsLayerColour.TabIndex = 37;
            this.lblResultsLayerColour.Text = "Colour";
            this.lblResultsLayerColour.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.lblResultsLayerColourRes);
            this.panel4.Controls.Add(this.BtResultsLayerColour);
            this.panel4.Location = new System.Drawing.Point(561, 133);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(53, 22);
            this.panel4.TabIndex = 38;
            // 
            // lblResultsLayerColourRes
            // 
            this.lblResultsLayerColourRes.AutoEllipsis = true;
            this.lblResultsLayerColourRes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblResultsLayerColourRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblResultsLayerColourRes.Location = new System.Drawing.Point(0, 0);
            this.lblResultsLayerColourRes.Name = "lblResultsLayerColourRes";
            this.lblResultsLayerColourRes.Size = new System.Drawing.Size(26, 22);
            this.lblResultsLayerColourRes.TabIndex = 2;
            // 
            // BtResultsLayerColour
            // 
            this.BtResultsLayerColour.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtResultsLayerColour.BackgroundImage")));
            this.BtResultsLayerColour.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BtResultsLayerColour.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtResultsLayerColour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtResultsLayerColour.Location = new System.Drawing.Point(26, 0);
            this.BtResultsLayerColour.Name = "BtResultsLayerColour";
            this.BtResultsLayerColour.Size = new System.Drawing.Size(27, 22);
            this.BtResultsLayerColour.TabIndex = 10;
            this.BtResultsLayerColour.UseVisualStyleBackColor = true;
            this.BtResultsLayerColour.Click += new System.EventHandler(this.BtResultsLayerColour_Click);
            // 
            // LblResultsLayerLabel
            // 
            this.LblResultsLayerLabel.AutoEllipsis = true;
            this.LblResultsLayerLabel.Location = new System.Drawing.Point(302, 158);
            this.LblResultsLayerLabel.Name = "LblResultsLayerLabel";
            this.LblResultsLayerLabel.Size = new System.Drawing.Size(259, 22);
            this.LblResultsLayerLabel.TabIndex = 39;
            this.LblResultsLayerLabel.Text = "Capa de las etiquetas de resultados";
            this.LblResultsLayerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtResultsLayerLabel
            // 
            this.TxtResultsLayerLabel.Location = new System.Drawing.Point(305, 183);
            this.TxtResultsLayerLabel.MaxLength = 64;
            this.TxtResultsLayerLabel.Name = "TxtResultsLayerLabel";
            this.TxtResultsLayerLabel.Size = new System.Drawing.Size(201, 20);
            this.TxtResultsLayerLabel.TabIndex = 11;
            // 
            // lblResultsLayerLabelColour
            // 
            this.lblResultsLayerLabelColour.AutoEllipsis = true;
            this.lblResultsLayerLabelColour.Location = new System.Drawing.Point(507, 181);
            this.lblResultsLayerLabelColour.Name = "lblResultsLayerLabelColour";
            this.lblResultsLayerLabelColour.Size = new System.Drawing.Size(48, 22);
            this.lblResultsLayerLabelColour.TabIndex = 40;
            this.lblResultsLayerLabelColour.Text = "Colour";
            this.lblResultsLayerLabelColour.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lblResultsLayerLabelColourRes);
            this.panel5.Controls.Add(this.BtResultsLayerLabelColour);
            this.panel5.Location = new System.Drawing.Point(561, 181);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(53, 22);
            this.panel5.TabIndex = 41;
            // 
            // lblResultsLayerLabelColourRes
            // 
            this.lblResultsLayerLabelColourRes.AutoEllipsis = true;
            this.lblResultsLayerLabelColourRes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblResultsLayerLabelColourRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblResultsLayerLabelColourRes.Location = new System.Drawing.Point(0, 0);
            this.lblResultsLayerLabelColourRes.Name = "lblResultsLayerLabelColourRes";
            this.lblResultsLayerLabelColourRes.Size = new System.Drawing.Size(26, 22);
            this.lblResultsLayerLabelColourRes.TabIndex = 2;
            // 
            // BtResultsLayerLabelColour
            // 
            this.BtResultsLayerLabelColour.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtResultsLayerLabelColour.BackgroundImage")));
            this.BtResultsLayerLabelColour.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BtResultsLayerLabelColour.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtResultsLayerLabelColour.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtResultsLayerLabelColour.Location = new System.Drawing.Point(26, 0);
            this.BtResultsLayerLabelColour.Name = "BtResultsLayerLabelColour";
            this.BtResultsLayerLabelColour.Size = new System.Drawing.Size(27, 22);
            this.BtResultsLayerLabelColour.TabIndex = 12;
            this.BtResultsLayerLabelColour.UseVisualStyleBackColor = true;
            this.BtResultsLayerLabelColour.Click += new System.EventHandler(this.BtResultsLayerLabelColour_Click);
            // 
            // FrmTheme
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 258);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.lblResultsLayerLabelColour);
            this.Controls.Add(this.TxtResultsLayerLabel);
            this.Controls.Add(this.LblResultsLayerLabel);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.lblResultsLayerColour);
            this.Controls.Add(this.TxtResultsLayer);
            this.Controls.Add(this.LblResultsLayer);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.lblGeomLayerLabelColour);
            this.Controls.Add(this.TxtGeomLayerLabel);
            this.Controls.Add(this.LblGeomLayerLabel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lblGeomLayerColour);
            this.Controls.Add(this.TxtGeomLayer);
            this.Controls.Add(this.LblGeomLayer);
            this.Controls.Add(this.CmbGeomType);
            this.Controls.Add(this.LblGeomType);
            this.Controls.Add(this.TxtDescription);
            this.Controls.Add(this.LblThemeDescription);
            this.Controls.Add(this.TxtThemeName);
            this.Controls.Add(this.LblThemeName);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmTheme";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Datos del tema";
            this.Load += new System.EventHandler(this.FrmTheme_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LblMsg;
        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label LblThemeName;
        private System.Windows.Forms.TextBox TxtThemeName;
        private System.Windows.Forms.Label LblThemeDescription;
        private System.Windows.Forms.TextBox TxtDescription;
        private System.Windows.Forms.Label LblGeomType;
        private System.Windows.Forms.ComboBox CmbGeomType;
        private System.Windows.Forms.Label LblGeomLayer;
        private System.Windows.Forms.TextBox TxtGeomLayer;
        private System.Windows.Forms.Label lblGeomLayerColour;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label lblGeomLayerColourRes;
        private System.Windows.Forms.Button BtGeomLayerColour;
        private System.Windows.Forms.Label LblGeomLayerLabel;
        private System.Windows.Forms.TextBox TxtGeomLayerLabel;
        private System.Windows.Forms.Label lblGeomLayerLabelColour;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblGeomLayerLabelColourRes;
        private System.Windows.Forms.Button BtGeomLayerLabelColour;
        private System.Windows.Forms.Label LblResultsLayer;
        private System.Windows.Forms.TextBox TxtResultsLayer;
        private System.Windows.Forms.Label lblResultsLayerColour;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label lblResultsLayerColourRes;
        private System.Windows.Forms.Button BtResultsLayerColour;
        private System.Windows.Forms.Label LblResultsLayerLabel;
        private System.Windows.Forms.TextBox TxtResultsLayerLabel;
        private System.Windows.Forms.Label lblResultsLayerLabelColour;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lblResultsLayerLabelColourRes;
        private System.Windows.Forms.Button BtResultsLayerLabelColour;
    }
}
