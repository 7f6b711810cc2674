/*
 * List property keyed by a fixed Id, with three predefined string-unit values AC, AC/DC and DC.
 * The constructor arguments pass unchanged to ListPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class ControlSupplyVoltageTypePropertyInfo : ListPropertyInfo
{
    public ControlSupplyVoltageTypePropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.ControlSupplyVoltageType";

    /// <summary>
    /// These instances are built once at type initialisation and shared by all users of the class.
    /// </summary>
    public static readonly ValueWithUnit Ac = ValueWithUnit.Create("AC", Unit.String);
    public static readonly ValueWithUnit AcDc = ValueWithUnit.Create("AC/DC", Unit.String);
    public static readonly ValueWithUnit Dc = ValueWithUnit.Create("DC", Unit.String);
}
