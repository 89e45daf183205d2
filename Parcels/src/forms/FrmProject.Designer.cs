namespace Parcels.forms
{
    partial class FrmProject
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmProject));
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblMsg = new System.Windows.Forms.Label();
            this.BtOK = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.CmbProjectType = new System.Windows.Forms.ComboBox();
            this.LblProjectType = new System.Windows.Forms.Label();
            this.LblProjectName = new System.Windows.Forms.Label();
            this.TxtProjectName = new System.Windows.Forms.TextBox();
            this.TxtDescription = new System.Windows.Forms.TextBox();
            this.LblProjectDescription = new System.Windows.Forms.Label();
            this.LblAuthor = new System.Windows.Forms.Label();
            this.TxtAuthor = new System.Windows.Forms.TextBox();
            this.TxtCity = new System.Windows.Forms.TextBox();
            this.LblCity = new System.Windows.Forms.Label();
            this.LblScaleFactor = new System.Windows.Forms.Label();
            this.TxtScaleFactor = new System.Windows.Forms.TextBox();
            this.LblDateCreated = new System.Windows.Forms.Label();
            this.txtDateCreated = new System.Windows.Forms.TextBox();
            this.TxtDateUpdated = new System.Windows.Forms.TextBox();
            this.LblDateUpdated = new System.Windows.Forms.Label();
            this.TxtOriginalGeometry = new System.Windows.Forms.TextBox();
            this.LblLayerOriginalGeometry = new System.Windows.Forms.Label();
            this.TxtOriginalLabels = new System.Windows.Forms.TextBox();
            this.LblLayerOriginalLabels = new System.Windows.Forms.Label();
            this.lblColorOriginalGeometry = new System.Windows.Forms.Label();
            this.lblOriginalLabelsColour = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblOriginalLabelsColourRes = new System.Windows.Forms.Label();
            this.BtOriginalLayers = new System.Windows.Forms.Button();
            this.UpDnHeightLabels = new System.Windows.Forms.NumericUpDown();
            this.lblHeightText = new System.Windows.Forms.Label();
            this.BtOriginalGeometry = new System.Windows.Forms.Button();
            this.lblOriginalGeometryColourRes = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpDnHeightLabels)).BeginInit();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblMsg);
            this.panel1.Controls.Add(this.BtOK);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(3, 272);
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
            this.toolTip1.SetToolTip(this.BtOK, "Guardar los datos acerca del proyecto");
            this.BtOK.UseVisualStyleBackColor = true;
            this.BtOK.Click += new System.EventHandler(this.BtOK_Click);
            // 
            // CmbProjectType
            // 
            this.CmbProjectType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbProjectType.FormattingEnabled = true;
            this.CmbProjectType.Location = new System.Drawing.Point(23, 37);
            this.CmbProjectType.Name = "CmbProjectType";
            this.CmbProjectType.Size = new System.Drawing.Size(262, 21);
            this.CmbProjectType.TabIndex = 1;
            // 
            // LblProjectType
            // 
            this.LblProjectType.AutoEllipsis = true;
            this.LblProjectType.Location = new System.Drawing.Point(20, 12);
            this.LblProjectType.Name = "LblProjectType";
            this.LblProjectType.Size = new System.Drawing.Size(179, 22);
            this.LblProjectType.TabIndex = 3;
            this.LblProjectType.Text = "Tipo de proyecto";
            this.LblProjectType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblProjectName
            // 
            this.LblProjectName.AutoEllipsis = true;
            this.LblProjectName.Location = new System.Drawing.Point(20, 61);
            this.LblProjectName.Name = "LblProjectName";
            this.LblProjectName.Size = new System.Drawing.Size(179, 22);
            this.LblProjectName.TabIndex = 5;
            this.LblProjectName.Text = "Nombre del proyecto";
            this.LblProjectName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtProjectName
            // 
            this.TxtProjectName.Location = new System.Drawing.Point(23, 86);
            this.TxtProjectName.MaxLength = 64;
            this.TxtProjectName.Name = "TxtProjectName";
            this.TxtProjectName.Size = new System.Drawing.Size(262, 20);
            this.TxtProjectName.TabIndex = 2;
            // 
            // TxtDescription
            // 
            this.TxtDescription.Location = new System.Drawing.Point(23, 134);
            this.TxtDescription.MaxLength = 128;
            this.TxtDescription.Multiline = true;
            this.TxtDescription.Name = "TxtDescription";
            this.TxtDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TxtDescription.Size = new System.Drawing.Size(262, 69);
            this.TxtDescription.TabIndex = 3;
            // 
            // LblProjectDescription
            // 
            this.LblProjectDescription.AutoEllipsis = true;
            this.LblProjectDescription.Location = new System.Drawing.Point(20, 109);
            this.LblProjectDescription.Name = "LblProjectDescription";
            this.LblProjectDescription.Size = new System.Drawing.Size(179, 22);
            this.LblProjectDescription.TabIndex = 7;
            this.LblProjectDescription.Text = "Descripción";
            this.LblProjectDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblAuthor
            // 
            this.LblAuthor.AutoEllipsis = true;
            this.LblAuthor.Location = new System.Drawing.Point(20, 206);
            this.LblAuthor.Name = "LblAuthor";
            this.LblAuthor.Size = new System.Drawing.Size(179, 22);
            this.LblAuthor.TabIndex = 9;
            this.LblAuthor.Text = "Autor del proyecto";
            this.LblAuthor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtAuthor
            // 
            this.TxtAuthor.Location = new System.Drawing.Point(23, 231);
            this.TxtAuthor.MaxLength = 32;
            this.TxtAuthor.Name = "TxtAuthor";
            this.TxtAuthor.Size = new System.Drawing.Size(256, 20);
            this.TxtAuthor.TabIndex = 4;
            // 
            // TxtCity
            // 
            this.TxtCity.Location = new System.Drawing.Point(305, 37);
            this.TxtCity.MaxLength = 256;
            this.TxtCity.Name = "TxtCity";
            this.TxtCity.Size = new System.Drawing.Size(309, 20);
            this.TxtCity.TabIndex = 5;
            // 
            // LblCity
            // 
            this.LblCity.AutoEllipsis = true;
            this.LblCity.Location = new System.Drawing.Point(302, 12);
            this.LblCity.Name = "LblCity";
            this.LblCity.Size = new System.Drawing.Size(179, 22);
            this.LblCity.TabIndex = 11;
            this.LblCity.Text = "Población(es) afectada(s)";
            this.LblCity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblScaleFactor
            // 
            this.LblScaleFactor.AutoEllipsis = true;
            this.LblScaleFactor.Location = new System.Drawing.Point(471, 61);
            this.LblScaleFactor.Name = "LblScaleFactor";
            this.LblScaleFactor.Size = new System.Drawing.Size(143, 22);
            this.LblScaleFactor.TabIndex = 18;
            this.LblScaleFactor.Text = "Factor de escala (1:??)";
            this.LblScaleFactor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtScaleFactor
            // 
            this.TxtScaleFactor.Location = new System.Drawing.Point(474, 86);
            this.TxtScaleFactor.Name = "TxtScaleFactor";
            this.TxtScaleFactor.Size = new System.Drawing.Size(100, 20);
            this.TxtScaleFactor.TabIndex = 7;
            this.TxtScaleFactor.Text = "1";
            this.TxtScaleFactor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtScaleFactor_KeyPress);
            // 
            // LblDateCreated
            // 
            this.LblDateCreated.AutoEllipsis = true;
            this.LblDateCreated.Location = new System.Drawing.Point(302, 110);
            this.LblDateCreated.Name = "LblDateCreated";
            this.LblDateCreated.Size = new System.Drawing.Size(115, 22);
            this.LblDateCreated.TabIndex = 20;
            this.LblDateCreated.Text = "Fecha de creación";
            this.LblDateCreated.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtDateCreated
            // 
            this.txtDateCreated.Location = new System.Drawing.Point(305, 135);
            this.txtDateCreated.Name = "txtDateCreated";
            this.txtDateCreated.ReadOnly = true;
            this.txtDateCreated.Size = new System.Drawing.Size(100, 20);
            this.txtDateCreated.TabIndex = 8;
            // 
            // TxtDateUpdated
            // 
            this.TxtDateUpdated.Location = new System.Drawing.Point(474, 135);
            this.TxtDateUpdated.Name = "TxtDateUpdated";
            this.TxtDateUpdated.ReadOnly = true;
            this.TxtDateUpdated.Size = new System.Drawing.Size(100, 20);
            this.TxtDateUpdated.TabIndex = 9;
            // 
            // LblDateUpdated
            // 
            this.LblDateUpdated.AutoEllipsis = true;
            this.LblDateUpdated.Location = new System.Drawing.Point(471, 110);
            this.LblDateUpdated.Name = "LblDateUpdated";
            this.LblDateUpdated.Size = new System.Drawing.Size(143, 22);
            this.LblDateUpdated.TabIndex = 22;
            this.LblDateUpdated.Text = "Fecha de actualización";
            this.LblDateUpdated.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtOriginalGeometry
            // 
            this.TxtOriginalGeometry.Location = new System.Drawing.Point(305, 183);
            this.TxtOriginalGeometry.MaxLength = 64;
            this.TxtOriginalGeometry.Name = "TxtOriginalGeometry";
            this.TxtOriginalGeometry.Size = new System.Drawing.Size(201, 20);
            this.TxtOriginalGeometry.TabIndex = 10;
            // 
            // LblLayerOriginalGeometry
            // 
            this.LblLayerOriginalGeometry.AutoEllipsis = true;
            this.LblLayerOriginalGeometry.Location = new System.Drawing.Point(302, 158);
            this.LblLayerOriginalGeometry.Name = "LblLayerOriginalGeometry";
            this.LblLayerOriginalGeometry.Size = new System.Drawing.Size(179, 22);
            this.LblLayerOriginalGeometry.TabIndex = 24;
            this.LblLayerOriginalGeometry.Text = "Capa para la geometría original";
            this.LblLayerOriginalGeometry.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // TxtOriginalLabels
            // 
            this.TxtOriginalLabels.Location = new System.Drawing.Point(305, 232);
            this.TxtOriginalLabels.MaxLength = 64;
            this.TxtOriginalLabels.Name = "TxtOriginalLabels";
            this.TxtOriginalLabels.Size = new System.Drawing.Size(201, 20);
            this.TxtOriginalLabels.TabIndex = 12;
            // 
            // LblLayerOriginalLabels
            // 
            this.LblLayerOriginalLabels.AutoEllipsis = true;
            this.LblLayerOriginalLabels.Location = new System.Drawing.Point(302, 208);
            this.LblLayerOriginalLabels.Name = "LblLayerOriginalLabels";
            this.LblLayerOriginalLabels.Size = new System.Drawing.Size(259, 26);
            this.LblLayerOriginalLabels.TabIndex = 26;
            this.LblLayerOriginalLabels.Text = "Capa para las etiquetas de la geometría original";
            this.LblLayerOriginalLabels.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblColorOriginalGeometry
            // 
            this.lblColorOriginalGeometry.AutoEllipsis = true;
            this.lblColorOriginalGeometry.Location = new System.Drawing.Point(507, 181);
            this.lblColorOriginalGeometry.Name = "lblColorOriginalGeometry";
            this.lblColorOriginalGeometry.Size = new System.Drawing.Size(48, 22);
            this.lblColorOriginalGeometry.TabIndex = 32;
            this.lblColorOriginalGeometry.Text = "Colour";
            this.lblColorOriginalGeometry.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblOriginalLabelsColour
            // 
            this.lblOriginalLabelsColour.AutoEllipsis = true;
            this.lblOriginalLabelsColour.Location = new System.Drawing.Point(510, 230);
            this.lblOriginalLabelsColour.Name = "lblOriginalLabelsColour";
            this.lblOriginalLabelsColour.Size = new System.Drawing.Size(45, 22);
            this.lblOriginalLabelsColour.TabIndex = 34;
            this.lblOriginalLabelsColour.Text = "Colour";
            this.lblOriginalLabelsColour.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblOriginalLabelsColourRes);
            this.panel3.Controls.Add(this.BtOriginalLayers);
            this.panel3.Location = new System.Drawing.Point(561, 230);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(53, 21);
            this.panel3.TabIndex = 35;
            // 
            // lblOriginalLabelsColourRes
            // 
            this.lblOriginalLabelsColourRes.AutoEllipsis = true;
            this.lblOriginalLabelsColourRes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblOriginalLabelsColourRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOriginalLabelsColourRes.Location = new System.Drawing.Point(0, 0);
            this.lblOriginalLabelsColourRes.Name = "lblOriginalLabelsColourRes";
            this.lblOriginalLabelsColourRes.Size = new System.Drawing.Size(26, 21);
            this.lblOriginalLabelsColourRes.TabIndex = 2;
            // 
            // BtOriginalLayers
            // 
            this.BtOriginalLayers.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtOriginalLayers.BackgroundImage")));
            this.BtOriginalLayers.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BtOriginalLayers.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtOriginalLayers.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtOriginalLayers.Location = new System.Drawing.Point(26, 0);
            this.BtOriginalLayers.Name = "BtOriginalLayers";
            this.BtOriginalLayers.Size = new System.Drawing.Size(27, 21);
            this.BtOriginalLayers.TabIndex = 13;
            this.BtOriginalLayers.UseVisualStyleBackColor = true;
            this.BtOriginalLayers.Click += new System.EventHandler(this.BtOriginalLayers_Click);
            // 
            // UpDnHeightLabels
            // 
            this.UpDnHeightLabels.DecimalPlaces = 2;
            this.UpDnHeightLabels.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.UpDnHeightLabels.Location = new System.Drawing.Point(305, 86);
            this.UpDnHeightLabels.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.UpDnHeightLabels.Name = "UpDnHeightLabels";
            this.UpDnHeightLabels.Size = new System.Drawing.Size(100, 20);
            this.UpDnHeightLabels.TabIndex = 6;
            this.UpDnHeightLabels.Value = new decimal(new int[] {
            25,
            0,
            0,
            65536});
            // 
            // lblHeightText
            // 
            this.lblHeightText.AutoEllipsis = true;
            this.lblHeightText.Location = new System.Drawing.Point(302, 61);
            this.lblHeightText.Name = "lblHeightText";
            this.lblHeightText.Size = new System.Drawing.Size(154, 22);
            this.lblHeightText.TabIndex = 36;
            this.lblHeightText.Text = "Text height for labels";
            this.lblHeightText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtOriginalGeometry
            // 
            this.BtOriginalGeometry.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("BtOriginalGeometry.BackgroundImage")));
            this.BtOriginalGeometry.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.BtOriginalGeometry.Dock = System.Windows.Forms.DockStyle.Right;
            this.BtOriginalGeometry.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtOriginalGeometry.Location = new System.Drawing.Point(26, 0);
            this.BtOriginalGeometry.Name = "BtOriginalGeometry";
            this.BtOriginalGeometry.Size = new System.Drawing.Size(27, 22);
            this.BtOriginalGeometry.TabIndex = 11;
            this.BtOriginalGeometry.UseVisualStyleBackColor = true;
            this.BtOriginalGeometry.Click += new System.EventHandler(this.BtOriginalGeometry_Click);
            // 
            // lblOriginalGeometryColourRes
            // 
            this.lblOriginalGeometryColourRes.AutoEllipsis = true;
            this.lblOriginalGeometryColourRes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblOriginalGeometryColourRes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOriginalGeometryColourRes.Location = new System.Drawing.Point(0, 0);
            this.lblOriginalGeometryColourRes.Name = "lblOriginalGeometryColourRes";
            this.lblOriginalGeometryColourRes.Size = new System.Drawing.Size(26, 22);
            this.lblOriginalGeometryColourRes.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblOriginalGeometryColourRes);
            this.panel2.Controls.Add(this.BtOriginalGeometry);
            this.panel2.Location = new System.Drawing.Point(561, 181);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(53, 22);
            this.panel2.TabIndex = 33;
            // 
            // FrmProject
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(620, 314);
            this.Controls.Add(this.UpDnHeightLabels);
            this.Controls.Add(this.lblHeightText);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.lblOriginalLabelsColour);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.lblColorOriginalGeometry);
            this.Controls.Add(this.TxtOriginalLabels);
            this.Controls.Add(this.LblLayerOriginalLabels);
            this.Controls.Add(this.TxtOriginalGeometry);
            this.Controls.Add(this.LblLayerOriginalGeometry);
            this.Controls.Add(this.TxtDateUpdated);
            this.Controls.Add(this.LblDateUpdated);
            this.Controls.Add(this.txtDateCreated);
            this.Controls.Add(this.LblDateCreated);
            this.Controls.Add(this.TxtScaleFactor);
            this.Controls.Add(this.LblScaleFactor);
            this.Controls.Add(this.TxtCity);
            this.Controls.Add(this.LblCity);
            this.Controls.Add(this.TxtAuthor);
            this.Controls.Add(this.LblAuthor);
            this.Controls.Add(this.TxtDescription);
            this.Controls.Add(this.LblProjectDescription);
            this.Controls.Add(this.TxtProjectName);
            this.Controls.Add(this.LblProjectName);
            this.Controls.Add(this.CmbProjectType);
            this.Controls.Add(this.LblProjectType);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmProject";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Datos de proyecto";
            this.Load += new System.EventHandler(this.FrmProject_Load);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.UpDnHeightLabels)).EndInit();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button BtOK;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ComboBox CmbProjectType;
        private System.Windows.Forms.Label LblProjectType;
        private System.Windows.Forms.Label LblProjectName;
        private System.Windows.Forms.TextBox TxtProjectName;
        private System.Windows.Forms.TextBox TxtDescription;
        private System.Windows.Forms.Label LblProjectDescription;
        private System.Windows.Forms.Label LblAuthor;
        private System.Windows.Forms.TextBox TxtAuthor;
        private System.Windows.Forms.TextBox TxtCity;
        private System.Windows.Forms.Label LblCity;
        private System.Windows.Forms.Label LblScaleFactor;
        private System.Windows.Forms.TextBox TxtScaleFactor;
        private System.Windows.Forms.Label LblDateCreated;
        private System.Windows.Forms.TextBox txtDateCreated;
        private System.Windows.Forms.TextBox TxtDateUpdated;
        private System.Windows.Forms.Label LblDateUpdated;
        private System.Windows.Forms.Label LblMsg;
        private System.Windows.Forms.TextBox TxtOriginalGeometry;
        private System.Windows.Forms.Label LblLayerOriginalGeometry;
        private System.Windows.Forms.TextBox TxtOriginalLabels;
        private System.Windows.Forms.Label LblLayerOriginalLabels;
        private System.Windows.Forms.Label lblColorOriginalGeometry;
        private System.Windows.Forms.Label lblOriginalLabelsColour;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblOriginalLabelsColourRes;
        private System.Windows.Forms.Button BtOriginalLayers;
        private System.Windows.Forms.NumericUpDown UpDnHeightLabels;
        private System.Windows.Forms.Label lblHeightText;
        private System.Windows.Forms.Button BtOriginalGeometry;
        private System.Windows.Forms.Label lblOriginalGeometryColourRes;
        private System.Windows.Forms.Panel panel2;
    }
}
