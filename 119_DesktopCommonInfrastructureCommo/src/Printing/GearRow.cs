/*
 * Adds a second string value to a parameter row.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class GearRow : ParameterRow
    {
        public string ValueSecond { get; set; }
    }
}
