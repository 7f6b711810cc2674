/*
 * Current property that adds just a fixed Id; the value and optional available values are
 * forwarded as given to CurrentPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class CurrentUlAt600VPropertyInfo : CurrentPropertyInfo
{
    public CurrentUlAt600VPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.CurrentULCSA_600V";
}
