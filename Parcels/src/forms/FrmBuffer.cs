/*
 * Collects buffer parameters in a modal dialog. On load, captions are translated and the layer
 * combo is filled from AcFunctions.GetListLayers. Both number boxes filter their keystrokes
 * through AppModule.OnlyNumbers. OK validates the two numbers and only then copies all the inputs
 * into the public properties, so callers should read the properties only after DialogResult.OK.
 * Until then they keep their defaults.
 */
using Parcels.classes;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Parcels.forms
{
    /// <summary>
    /// Buffer parameters for AcFunctions.AddOffsetPolyline: width (total width when double
    /// sided), length added at both ends, target layer, closed outline and both sides.
    /// </summary>
    public partial class FrmBuffer : Form
    {
        public FrmBuffer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Written only by BtOK_Click after the width has passed validation, so it is greater than
        /// zero whenever DialogResult is OK.
        /// </summary>
        public double OffsetWidth { get; set; } = 0;

        public double OffsetEndsPline { get; set; } = 0;

        /// <summary>
        /// Left empty when no layer is selected, for example when there is no drawing and the combo
        /// has no items.
        /// </summary>
        public string LayerForOffsets { get; set; } = string.Empty;

        public bool BufferClossed { get; set; } = false;

        public bool DoubleSide { get; set; } = false;

        private void LoadTranslations()
        {
            Text = AppModule.Translate("BUFFER_PARAMS", "Buffer parameters");

            LblOffsetWidth.Text = AppModule.Translate("BUFFER_WIDTH", "Buffer width");
            LblOffsetEndsPline.Text = AppModule.Translate("BUFFER_EXTEND_ENDS", "Extend the polyline ends by");
            LblLayerForOffsets.Text = AppModule.Translate("BUFFER_LAYER", "Layer for the buffer");
            ChkBufferClossed.Text = AppModule.Translate("BUFFER_CLOSED", "Close the buffer");
            ChkDoubleSide.Text = AppModule.Translate("BUFFER_DOUBLE_SIDE", "Both sides");
        }

        private void LoadLayers()
        {
            // Clearing first keeps the list from holding duplicates if the layers are loaded
            // again.
            CmbLayerForOffsets.Items.Clear();

            // Null when there is no drawing open.
            List<string> layers = AcFunctions.GetListLayers();
            if (layers != null)
            {
                foreach (var layer in layers)
                {
                    CmbLayerForOffsets.Items.Add(layer);
                }
            }

            // Picks the first layer by default. With an empty list nothing is selected.
            if (CmbLayerForOffsets.Items.Count > 0)
                CmbLayerForOffsets.SelectedIndex = 0;
        }

        private void FrmBuffer_Load(object sender, EventArgs e)
        {
            LoadTranslations();
            LoadLayers();
        }

        /// <summary>
        /// OnlyNumbers writes the decimal separator of the current culture, so the boxes are read
        /// with it.
        /// </summary>
        private void TxtNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox aTextBox = sender as TextBox;
            // Both variables start as the current text. OnlyNumbers may rewrite newText through
            // ref, and its result marks the key as handled so the box does not insert it itself.
            string newText = aTextBox.Text, oldText = aTextBox.Text;
            e.Handled = AppModule.OnlyNumbers(e.KeyChar.ToString(), true, ref newText);
            if (newText != oldText)
            {
                aTextBox.Text = newText;
                // Assigning Text moves the caret, so it is put back at the end for typing to
                // continue.
                aTextBox.SelectionStart = aTextBox.Text.Length;
            }
        }

        private void BtOK_Click(object sender, EventArgs e)
        {
            double width;
            double ends = 0;

            // Empty text, text that does not parse, and values such as "0" or "-2" are all
            // rejected. The message is shown and the dialog stays open.
            if (!double.TryParse(TxtOffsetWidth.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out width) || width <= 0)
            {
                LblMsg.Text = AppModule.Translate("BUFFER_WIDTH_REQUIRED", "The buffer width must be greater than zero");
                return;
            }
            // An empty box means no extension.
            if (!string.IsNullOrWhiteSpace(TxtOffsetEndsPline.Text) &&
                !double.TryParse(TxtOffsetEndsPline.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out ends))
            {
                // Any parsable number passes here, including zero or a negative value. Only text
                // that is not a number is rejected.
                LblMsg.Text = AppModule.Translate("BUFFER_EXTEND_ENDS_INVALID", "The extension of the ends is not a valid number");
                return;
            }

            // Reached only when both checks pass, so a rejected click leaves the properties
            // unchanged.
            OffsetWidth = width;
            OffsetEndsPline = ends;
            LayerForOffsets = CmbLayerForOffsets.SelectedItem == null ? string.Empty : CmbLayerForOffsets.SelectedItem.ToString();
            BufferClossed = ChkBufferClossed.Checked;
            DoubleSide = ChkDoubleSide.Checked;

            DialogResult = DialogResult.OK;
        }
    }
}
