using System;
using System.Windows.Forms;

namespace Melsarex.Common
{
    /// <summary>
    /// TextBox which only allows number keys.
    /// </summary>
    public class NumericTextBox : System.Windows.Forms.TextBox
    {
        private bool allowSpace = false;

        // Restricts the entry of characters to digits, the decimal and group separators,
        // the negative sign, and editing keystrokes (backspace).
        //
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Calling base first lets KeyPress subscribers see every key. The filter below can
            // only add Handled, never clear it.
            base.OnKeyPress(e);
            String decimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            String groupSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator;
            String negativeSign = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NegativeSign;

            // Separators are compared as whole strings, so a multi-character separator never
            // matches a single key and is blocked.
            string keyInput = e.KeyChar.ToString();

            if (Char.IsDigit(e.KeyChar))
            {
                // Digits are OK
            }
            else if (keyInput.Equals(decimalSeparator) || keyInput.Equals(groupSeparator) ||
             keyInput.Equals(negativeSign))
            {
                // Separators and negative sign are OK
            }
            else if (e.KeyChar == '\b')
            {
                // Backspace key is OK
            }
            else if (allowSpace && e.KeyChar == ' ')
            {
                // Space key is OK
            }
            else
            {
                // Swallow this invalid key
                e.Handled = true;
            }
        }

        public int IntValue
        {
            get
            {
                int value = 0; 
                // Returns 0 for empty or unparsable text. Under a culture with "," as the group
                // separator, "1,000" and "1.5" both give 0.
                int.TryParse(this.Text, out value);
                return value;
            }
        }

        public Decimal DecimalValue
        {
            get
            {
                // Throws on empty or malformed text such as "--1". Group separators are accepted,
                // so "1,000.5" parses under a culture with "," for groups and "." for decimals.
                return Decimal.Parse(this.Text);
            }
        }

        public bool AllowSpace
        {
            set { allowSpace = value; }
            get { return allowSpace; }
        }    
    }
}
