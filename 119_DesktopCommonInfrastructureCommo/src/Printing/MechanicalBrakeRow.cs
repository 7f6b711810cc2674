/*
 * Holds one mechanical brake row: name, symbol, value and the value under operating conditions.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class MechanicalBrakeRow
    {
        public string Name { get; set; }

        public string Symbol { get; set; }

        public string Value { get; set; }

        public string UnderOperatingConditionValue { get; set; }
    }
}
