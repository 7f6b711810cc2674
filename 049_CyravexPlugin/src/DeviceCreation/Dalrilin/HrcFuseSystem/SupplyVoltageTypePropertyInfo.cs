/*
 * List property keyed by a fixed Id, with three predefined string-unit values AC, AC/DC and DC.
 * The constructor forwards both arguments unchanged to ListPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.HrcFuseSystem;

public class SupplyVoltageTypePropertyInfo : ListPropertyInfo
{
    public SupplyVoltageTypePropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(
        value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.SupplyVoltageType";

    /// <summary>
    /// These have the same texts as the values in ControlSupplyVoltageTypePropertyInfo but are
    /// separate instances, created once at type initialisation.
    /// </summary>
    public static readonly ValueWithUnit Ac = ValueWithUnit.Create("AC", Unit.String);
    public static readonly ValueWithUnit AcDc = ValueWithUnit.Create("AC/DC", Unit.String);
    public static readonly ValueWithUnit Dc = ValueWithUnit.Create("DC", Unit.String);
}
