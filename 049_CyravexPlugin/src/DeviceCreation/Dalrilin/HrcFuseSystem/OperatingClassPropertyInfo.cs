/*
 * List property keyed by a fixed Id, with two predefined string-unit values, gG and aM, which
 * callers can use as the selected value or in the available values list.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.HrcFuseSystem;

public class OperatingClassPropertyInfo : ListPropertyInfo
{
    public OperatingClassPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value,
        availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.OperatingClass";

    public static readonly ValueWithUnit Gg = ValueWithUnit.Create("gG", Unit.String);
    public static readonly ValueWithUnit Am = ValueWithUnit.Create("aM", Unit.String);
}
