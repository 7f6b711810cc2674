/*
 * Holds one brake suitability check: name, status icon bytes, actual value and limit.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing;

public class MechanicalBrakeSuitabilityRow
{
    public string Name { get; set; }
    public byte[] StatusIcon { get; set; }
    public string ActualValue { get; set; }
    public string LimitValue { get; set; }
}
