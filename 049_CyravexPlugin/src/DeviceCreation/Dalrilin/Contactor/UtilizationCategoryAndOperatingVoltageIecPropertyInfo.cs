/*
 * A list property with Id MainArticleSelection.VoltageIEC that exposes twenty-one shared
 * ValueWithUnit constants. Unlike SizePropertyInfo, the texts here are literals, so a field can be
 * renamed without changing the value text. Field names follow a pattern; for example, Ac1At230V
 * maps to "AC1_230V".
 */
namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class UtilizationCategoryAndOperatingVoltageIecPropertyInfo : ListPropertyInfo {
    public UtilizationCategoryAndOperatingVoltageIecPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues) {
    }
    
    internal override string Id => "MainArticleSelection.VoltageIEC";

    /// <summary>
    /// Four AC1 values, at 230 V, 400 V, 690 V and 1000 V.
    /// </summary>
    public static readonly ValueWithUnit Ac1At230V = ValueWithUnit.Create("AC1_230V");
    public static readonly ValueWithUnit Ac1At400V = ValueWithUnit.Create("AC1_400V");
    public static readonly ValueWithUnit Ac1At690V = ValueWithUnit.Create("AC1_690V");
    public static readonly ValueWithUnit Ac1At1000V = ValueWithUnit.Create("AC1_1000V");
    /// <summary>
    /// Five AC3 values. These add 500 V, which has no AC1 counterpart.
    /// </summary>
    public static readonly ValueWithUnit Ac3At230V = ValueWithUnit.Create("AC3_230V");
    public static readonly ValueWithUnit Ac3At400V = ValueWithUnit.Create("AC3_400V");
    public static readonly ValueWithUnit Ac3At500V = ValueWithUnit.Create("AC3_500V");
    public static readonly ValueWithUnit Ac3At690V = ValueWithUnit.Create("AC3_690V");
    public static readonly ValueWithUnit Ac3At1000V = ValueWithUnit.Create("AC3_1000V");
    /// <summary>
    /// Six DC1 values, pairing 24 V or 110 V with 1, 2 or 3 in the field name. Where the field says
    /// CurrentPath or CurrentPaths, the literal keeps its own suffix text.
    /// </summary>
    public static readonly ValueWithUnit Dc1At24V1CurrentPath = ValueWithUnit.Create("DC1_24V_1Bahn");
    public static readonly ValueWithUnit Dc1At110V1CurrentPath = ValueWithUnit.Create("DC1_110V_1Bahn");
    public static readonly ValueWithUnit Dc1At24V2CurrentPaths = ValueWithUnit.Create("DC1_24V_2Bahn");
    public static readonly ValueWithUnit Dc1At110V2CurrentPaths = ValueWithUnit.Create("DC1_110V_2Bahn");
    public static readonly ValueWithUnit Dc1At24V3CurrentPaths = ValueWithUnit.Create("DC1_24V_3Bahn");
    public static readonly ValueWithUnit Dc1At110V3CurrentPaths = ValueWithUnit.Create("DC1_110V_3Bahn");
    /// <summary>
    /// The same six voltage and count combinations as the DC1 group, for DC3.
    /// </summary>
    public static readonly ValueWithUnit Dc3At24V1CurrentPath = ValueWithUnit.Create("DC3_24V_1Bahn");
    public static readonly ValueWithUnit Dc3At110V1CurrentPath = ValueWithUnit.Create("DC3_110V_1Bahn");
    public static readonly ValueWithUnit Dc3At24V2CurrentPaths = ValueWithUnit.Create("DC3_24V_2Bahn");
    public static readonly ValueWithUnit Dc3At110V2CurrentPaths = ValueWithUnit.Create("DC3_110V_2Bahn");
    public static readonly ValueWithUnit Dc3At24V3CurrentPaths = ValueWithUnit.Create("DC3_24V_3Bahn");
    public static readonly ValueWithUnit Dc3At110V3CurrentPaths = ValueWithUnit.Create("DC3_110V_3Bahn");
}
