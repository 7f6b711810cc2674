/*
 * Appends one value to a StringBuilder as a quoted CSV field followed by the separator. There are
 * overloads for string, int, double and object, and each one does nothing when the builder is
 * null.
 */
using System.Text;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public static class DeviceFilterUtilities
    {
        public static void AddSeperatedItem(string item, ref StringBuilder builder)
        {
            if (builder != null)
            {
                // The item text goes in unchanged, so the output is CsvQuote, then the item, then
                // CsvQuote and CsvSep.
                builder.Append(Definitions.CsvQuote + item + Definitions.CsvQuote + Definitions.CsvSep);
            }
        }

        public static void AddSeperatedItem(int item, ref StringBuilder builder)
        {
            if (builder != null)
            {
                builder.Append(Definitions.CsvQuote + item + Definitions.CsvQuote + Definitions.CsvSep);
            }
        }

        public static void AddSeperatedItem(double item, ref StringBuilder builder)
        {
            if (builder != null)
            {
                // String concatenation converts the double with the current culture, so the
                // decimal separator depends on the thread culture.
                builder.Append(Definitions.CsvQuote + item + Definitions.CsvQuote + Definitions.CsvSep);
            }
        }

        public static void AddSeperatedItem(object item, ref StringBuilder builder)
        {
            if (builder != null)
            {
                builder.Append(Definitions.CsvQuote + item + Definitions.CsvQuote + Definitions.CsvSep);
            }
        }
    }
}
