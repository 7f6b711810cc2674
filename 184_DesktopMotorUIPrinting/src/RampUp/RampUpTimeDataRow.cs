/*
 * One row of the calculation details table. It holds a symbol string that may contain subscript
 * markup, plus description, unit and value texts, all preformatted.
 */
namespace Desktop.Motor.UI.Printing.RampUp {
    public class RampUpTimeDataRow
    {
        public RampUpTimeDataRow(string symbol, string description, string unit, string value)
        {
            Symbol = symbol;
            Description = description;
            Unit = unit;
            Value = value;
        }
        public string Symbol { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public string Value { get; set; }
    }
}
