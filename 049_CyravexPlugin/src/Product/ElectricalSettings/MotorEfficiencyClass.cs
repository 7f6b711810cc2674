/*
 * After None at 0, Ie1 to Ie4 take the values 1 to 4, and each has a Description with its display
 * name.
 */
using System.ComponentModel;

namespace Cyravex.Plugin.Product.ElectricalSettings;

public enum MotorEfficiencyClass
{
    None,

    [Description("Standard Efficiency")]
    Ie1,

    [Description("High Efficiency")]
    Ie2,

    [Description("Premium Efficiency")]
    Ie3,

    [Description("Super Premium Efficiency")]
    Ie4,
}
