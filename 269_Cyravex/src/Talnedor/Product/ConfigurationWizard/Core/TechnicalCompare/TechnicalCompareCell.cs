/*
 * Holds one value of a technical comparison table together with its display form. The constructor
 * normalises the comma spacing of the value once, and CompareValue appends the unit after a space.
 * ToString returns the same text, so a grid showing the object shows both value and unit.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.Core.TechnicalCompare
{
    public class TechnicalCompareCell
    {
        private readonly string _unit;
        private string _languageSpecificText;

        /// <summary>
        /// The display text is built only here; assigning CellValue later leaves CompareValue
        /// unchanged.
        /// </summary>
        public TechnicalCompareCell(string value, string unit)
        {
            CellValue = value;
            _unit = unit;
            GetLanguageSpecificText();
        }

        public string CellValue { get; set; }

        public string CompareValue
        {
            get
            {
                // An empty value still yields a leading space, so the unit "V" alone gives " V"; a
                // null unit adds nothing after the space.
                return _languageSpecificText + " " + _unit;
            }
        }

        public override string ToString()
        {
            return CompareValue;
        }

        private void GetLanguageSpecificText()
        {
            if (string.IsNullOrEmpty(CellValue))
            {
                _languageSpecificText = string.Empty;
                return;
            }
            // Example: "a,b , c" splits into "a", "b " and " c"; every item after the first is
            // trimmed and prefixed with ", ", giving "a, b, c". The first item keeps its own
            // spacing.
            if (CellValue.Contains(","))
            {
                var items = Regex.Split(CellValue, ",");
                var sb = new StringBuilder();
                var cnt = 0;
                foreach (var item in items)
                {
                    if (item != null)
                    {
                        var tmp = item;
                        if (cnt > 0)
                        {
                            tmp = ", " + tmp.Trim();
                        }
                        sb.Append(tmp);
                    }
                    cnt++;
                }
                _languageSpecificText = sb.ToString();
            }
            else
            {
                _languageSpecificText = CellValue;
            }
        }
    }
}
