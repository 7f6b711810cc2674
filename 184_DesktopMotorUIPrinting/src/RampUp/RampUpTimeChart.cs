/*
 * Pairs a hint string with chart bytes, both set at construction.
 */
namespace Desktop.Motor.UI.Printing.RampUp
{
    public class RampUpTimeChart(string hint, byte[] chart)
    {
        public string Hint { get; } = hint;

        public byte[] Chart { get; } = chart;
    }
}
