/*
 * Lets the user set up a label pattern of prefix, zero-padded number and suffix, and shows a live
 * sample of the first label. The caller can seed the fields through the public properties and read
 * them back after OK. Load puts the translated captions in place and draws the first sample. After
 * that, every TextChanged handler clears or sets the message line and calls SetSample again. The
 * digits box is held to at most 5. OK only closes the dialog when the digits and initial-value
 * boxes are both non-empty.
 */
using Parcels.classes;
using System;
using System.Windows.Forms;

namespace Parcels.forms
{
    public partial class FrmRelabel : Form
    {
        public FrmRelabel()
        {
            InitializeComponent();
        }

        public string Sufix
        {
            get
            {
                return TxtSufix.Text.Trim();
            }
            set
            {
                TxtSufix.Text = value;
            }
        }

        public string Preffix
        {
            get
            {
                return TxtPrefix.Text.Trim();
            }
            set
            {
                TxtPrefix.Text = value;
            }
        }

        /// <summary>
        /// Reads 0 for a blank box, the same default FormatedNumber uses. Convert.ToInt32 throws if
        /// the text is not an integer.
        /// </summary>
        public int Digits
        {
            get
            {
                if (string.IsNullOrWhiteSpace(TxtDigits.Text))
                    return 0;

                return Convert.ToInt32(TxtDigits.Text.Trim());
            }
            set { TxtDigits.Text = value.ToString(); }
        }

        /// <summary>
        /// Reads 1 for a blank box, matching the default start number in FormatedNumber.
        /// </summary>
        public int InitialValue
        {
            get
            {
                if (string.IsNullOrWhiteSpace(TxtInitialValue.Text))
                    return 1;

                return Convert.ToInt32(TxtInitialValue.Text.Trim());
            }
            set { TxtInitialValue.Text = value.ToString(); }
        }

        private void LoadTranslations()
        {
            Text = AppModule.Translate("LABEL_COMPOSITION", "Label Composition");

            LblPrefix.Text = AppModule.Translate("PREFIX", "Prefix");
            LblSufix.Text = AppModule.Translate("SUFFIX", "Suffix");
            LblDigits.Text = AppModule.Translate("NUM_DIGITS", "Num. digits");
            LblInitialValue.Text = AppModule.Translate("INITIAL_VALUE", "Initial value");
        }

        /// <summary>
        /// Joins the trimmed prefix, the padded number and the trimmed suffix. For example, prefix
        /// "A-", 3 digits, initial value 7 and an empty suffix give "Example: A-007".
        /// </summary>
        private void SetSample()
        {
            LblSample.Text = AppModule.Translate("SAMPLE", "Example") + ": " + TxtPrefix.Text.Trim() + FormatedNumber() + TxtSufix.Text.Trim();
        }

        /// <summary>
        /// Pads the initial value with leading zeros to the digit count using the "D" format. Value
        /// 7 with 3 digits gives "007". With 0 digits it gives just "7", because D0 adds no
        /// padding. A blank box falls back to 1 and 0.
        /// </summary>
        private string FormatedNumber()
        {
            int cre = 1;
            int dig = 0;

            if (!string.IsNullOrWhiteSpace(TxtInitialValue.Text))
            {
                cre = Convert.ToInt32(TxtInitialValue.Text);
            }
            if (!string.IsNullOrWhiteSpace(TxtDigits.Text))
            {
                dig = Convert.ToInt32(TxtDigits.Text);
                if (dig <= 5)
                {
                    dig = Convert.ToInt32(TxtDigits.Text);
                }
            }

            return cre.ToString(string.Format("D{0}", dig));
        }

        private void FrmRelabel_Load(object sender, EventArgs e)
        {
            LoadTranslations();
            SetSample();
        }

        /// <summary>
        /// Sends the key to AppModule.OnlyNumbers, which decides whether the keystroke is swallowed
        /// and may rewrite the text through ref. If the text was rewritten, it goes back into the
        /// box with the caret at the end.
        /// </summary>
        private void TxtDigits_KeyPress(object sender, KeyPressEventArgs e)
        {
            var txt = sender as TextBox;
            var oldText = txt.Text;
            var newText = txt.Text;

            e.Handled = AppModule.OnlyNumbers(e.KeyChar.ToString(), false, ref newText);

            if (oldText != newText)
            {
                txt.Text = newText;
                txt.SelectionStart = (txt.Text.Length);
            }
        }

        /// <summary>
        /// Same key filtering as the digits box, applied to the initial value.
        /// </summary>
        private void TxtInitialValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            var txt = sender as TextBox;
            var oldText = txt.Text;
            var newText = txt.Text;

            e.Handled = AppModule.OnlyNumbers(e.KeyChar.ToString(), false, ref newText);

            if (oldText != newText)
            {
                txt.Text = newText;
                txt.SelectionStart = (txt.Text.Length);
            }
        }

        private void TxtPrefix_TextChanged(object sender, EventArgs e)
        {
            LblMsg.Text = "";
            SetSample();
        }

        private void TxtSufix_TextChanged(object sender, EventArgs e)
        {
            LblMsg.Text = "";
            SetSample();
        }

        /// <summary>
        /// Setting Text here fires this handler again. A blank box becomes "0" and is then parsed
        /// on the nested call. A value above 5 shows the message and is reset to "5". On the nested
        /// call for "5", neither branch runs, so the message stays visible.
        /// </summary>
        private void TxtDigits_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(TxtDigits.Text))
            {
                TxtDigits.Text = "0";
            }

            var val = Convert.ToInt32(TxtDigits.Text);

            if (val > 5)
            {
                LblMsg.Text = AppModule.Translate("MAXIMUM_NUMBER_DIGITS_5", "The maximum value for number of digits supported is 5");
                TxtDigits.Text = "5";
            }
            else if (val < 5)
            {
                LblMsg.Text = "";
            }
            SetSample();
        }

        private void TxtInitialValue_TextChanged(object sender, EventArgs e)
        {
            LblMsg.Text = "";

            SetSample();
        }

        /// <summary>
        /// Setting DialogResult closes the modal dialog with OK. The early returns keep it open and
        /// show the reason instead.
        /// </summary>
        private void BtOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(TxtDigits.Text))
            {
                LblMsg.Text = AppModule.Translate("NUMBER_DIGITS_IS_REQUIRED", "The number of digits is a required value");
                return;
            }
            else if (string.IsNullOrWhiteSpace(TxtInitialValue.Text))
            {
                LblMsg.Text = AppModule.Translate("INITIAL_VALUE_IS_REQUIRED", "The initial value is required");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
