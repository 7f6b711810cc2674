/*
 * Holds one parameter row: its group, symbol, name and value as text.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class ParameterRow
    {
        public string ParameterGroup { get; set; }

        public string Symbol { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
