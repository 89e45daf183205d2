// Stand-in for the CAD host program (not a CAD system): palettes as plain WinForms tool windows,
// and a small modal dialog that picks an ACI colour.
using System;
using System.Drawing;
using System.Windows.Forms;
using Teigha.Colors;

namespace Bricscad.Windows
{
    [Flags]
    public enum DockSides
    {
        Left = 1,
        Right = 2
    }

    [Flags]
    public enum PaletteSetStyles
    {
        ShowPropertiesMenu = 1,
        ShowCloseButton = 2,
        Snappable = 4
    }

    public enum PaletteSetTitleBarLocation
    {
        Left
    }

    /// <summary>
    /// A tool window hosting the added control. Showing it shows the control, which fires its
    /// Load; closing it only hides it.
    /// </summary>
    public class PaletteSet
    {
        private readonly Form _form;

        public PaletteSet(string name)
        {
            _form = new Form
            {
                Text = name,
                FormBorderStyle = FormBorderStyle.SizableToolWindow,
                ShowInTaskbar = false,
                StartPosition = FormStartPosition.Manual
            };
            _form.FormClosing += (s, e) =>
            {
                if (e.CloseReason == CloseReason.UserClosing)
                {
                    e.Cancel = true;
                    _form.Hide();
                }
            };
        }

        public string Text { get => _form.Text; set => _form.Text = value; }
        /// <summary>
        /// In this stub DockEnabled, TitleBarLocation, Style and Opacity are only stored, unlike
        /// the host's PaletteSet, which applies them to its window.
        /// </summary>
        public DockSides DockEnabled { get; set; }

        private DockSides _dock;

        /// <summary>Placed at the left or right edge of the screen.</summary>
        public DockSides Dock
        {
            get => _dock;
            set
            {
                _dock = value;
                Rectangle area = Screen.PrimaryScreen.WorkingArea;
                _form.Location = new Point(value == DockSides.Right ? area.Right - _form.Width : area.Left, area.Top);
            }
        }

        public PaletteSetTitleBarLocation TitleBarLocation { get; set; }
        public PaletteSetStyles Style { get; set; }
        public int Opacity { get; set; } = 100;
        public Size MinimumSize { get => _form.MinimumSize; set => _form.MinimumSize = value; }

        public Size Size
        {
            get => _form.Size;
            set
            {
                _form.Size = value;
                Dock = _dock;
            }
        }

        /// <summary>
        /// The name is ignored in this stub, and the controls are stacked on one form; the host's
        /// PaletteSet shows each added control as a palette tab with that name.
        /// </summary>
        public void Add(string name, Control control)
        {
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            _form.Controls.Add(control);
        }

        public bool Visible
        {
            get => _form.Visible;
            set
            {
                if (value) _form.Show();
                else _form.Hide();
            }
        }
    }

    /// <summary>
    /// Modal dialog picking an ACI colour 1-255: a grid of swatches and the number (NudColor);
    /// BtOK accepts, BtCancel keeps the colour it was given.
    /// </summary>
    public class ColorDialog
    {
        public ColorDialog() { }

        public Teigha.Colors.Color Color { get; set; } = Teigha.Colors.Color.FromColorIndex(ColorMethod.ByAci, 7);

        public DialogResult ShowDialog()
        {
            const int cell = 16;
            using (var form = new Form())
            {
                form.Text = "Select Color";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = new Size(24 * cell + 20, 12 * cell + 80);

                var nud = new NumericUpDown { Name = "NudColor", Minimum = 1, Maximum = 255, Location = new Point(10, 12 * cell + 20), Width = 60 };
                var preview = new Label { Name = "LblPreview", Location = new Point(80, 12 * cell + 20), Size = new Size(40, 22), BorderStyle = BorderStyle.FixedSingle };
                nud.ValueChanged += (s, e) => preview.BackColor = Teigha.Colors.Color.FromColorIndex(ColorMethod.ByAci, (short)nud.Value).ColorValue;
                short initial = Color?.ColorIndex ?? 7;
                nud.Value = initial >= 1 && initial <= 255 ? initial : 7;
                preview.BackColor = Teigha.Colors.Color.FromColorIndex(ColorMethod.ByAci, (short)nud.Value).ColorValue;

                // 1-9 and the greys 250-255 on the first row; 10-249 as 24 hue columns of 10 shades.
                for (int aci = 1; aci <= 255; aci++)
                {
                    int col, row;
                    if (aci < 10) { col = aci - 1; row = 0; }
                    else if (aci >= 250) { col = 10 + aci - 250; row = 0; }
                    else { col = aci / 10 - 1; row = 1 + aci % 10; }
                    short n = (short)aci;
                    var swatch = new Label
                    {
                        Name = "Aci" + aci,
                        Location = new Point(10 + col * cell, 10 + row * cell),
                        Size = new Size(cell - 2, cell - 2),
                        BackColor = Teigha.Colors.Color.FromColorIndex(ColorMethod.ByAci, n).ColorValue
                    };
                    swatch.Click += (s, e) => nud.Value = n;
                    swatch.DoubleClick += (s, e) => { nud.Value = n; form.DialogResult = DialogResult.OK; };
                    form.Controls.Add(swatch);
                }

                var ok = new Button { Name = "BtOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(form.ClientSize.Width - 170, 12 * cell + 45) };
                var cancel = new Button { Name = "BtCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(form.ClientSize.Width - 85, 12 * cell + 45) };
                form.Controls.AddRange(new Control[] { nud, preview, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                    Color = Teigha.Colors.Color.FromColorIndex(ColorMethod.ByAci, (short)nud.Value);
                return result;
            }
        }
    }
}
