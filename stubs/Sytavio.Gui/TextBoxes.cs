/*
 * Stand-ins for the maker's text boxes: one that validates when Return is pressed, and one that
 * accepts only the numbers that its rules allow.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace Sytavio.Gui.Controls
{
    public class TextBoxWithReturnValidation : TextBox
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                e.SuppressKeyPress = true;
                var args = new CancelEventArgs();
                this.OnValidating(args);
                if (!args.Cancel)
                    this.OnValidated(EventArgs.Empty);
                return;
            }

            base.OnKeyDown(e);
        }
    }

    public class NumericalTextBox : TextBoxWithReturnValidation
    {
        private double value;

        public bool AllowNegative { get; set; } = true;

        public bool AllowOnlyInt { get; set; }

        public bool AllowZero { get; set; } = true;

        public double MaxValue { get; set; } = double.MaxValue;

        public double Value
        {
            get => this.value;
            set
            {
                this.value = value;
                this.Text = value.ToString(CultureInfo.CurrentCulture);
            }
        }

        /// <summary>
        /// Tells whether text is a number that the rules allow.
        /// </summary>
        private bool IsAllowed(string text)
        {
            var style = this.AllowOnlyInt ? NumberStyles.AllowLeadingSign : NumberStyles.Float;
            if (!double.TryParse(text, style, CultureInfo.CurrentCulture, out double number))
                return false;
            return (this.AllowNegative || number >= 0) && (this.AllowZero || number != 0) && number <= this.MaxValue;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool allowed = char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) ||
                           (this.AllowNegative && e.KeyChar == '-') ||
                           (!this.AllowOnlyInt && decimalSeparator.IndexOf(e.KeyChar) >= 0);
            e.Handled = !allowed;
            base.OnKeyPress(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (this.IsAllowed(this.Text))
                this.value = double.Parse(this.Text, CultureInfo.CurrentCulture);
            else
                this.Text = this.value.ToString(CultureInfo.CurrentCulture);
            base.OnValidating(e);
        }
    }
}
