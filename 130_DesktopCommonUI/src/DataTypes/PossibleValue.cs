/*
 * Immutable value option with a text id, a number and a digit count that is used to pad its
 * invariant-culture text with trailing zeros.
 */
using System.Globalization;
using System.Linq;

namespace Desktop.Common.UI.DataTypes
{
    public class PossibleValue
    {
        public string TextId { get; }

        public double Value { get; }

        public byte Significance { get; }

        public string ValueText
        {
            get
            {
                string valueText = Value.ToString(CultureInfo.InvariantCulture);
                // Example: Value 2 with Significance 3 gives "2" plus two zeros, "2.00"; Value 1.5
                // gives "1.50", because the decimal point adds one allowed character.
                int zeros = Significance - valueText.Length;
                if (valueText.Contains("."))
                {
                    zeros = 1 + Significance - valueText.Length;
                    return zeros > 0 ? valueText + "".PadRight(zeros, '0') : valueText;
                }
                return zeros > 0 ? valueText + "." + "".PadRight(zeros, '0') : valueText;
            }
        }

        public PossibleValue(string textId, double value, byte significance = 3)
        {
            TextId = textId;
            Value = value;
            Significance = significance;
        }
    }
}
