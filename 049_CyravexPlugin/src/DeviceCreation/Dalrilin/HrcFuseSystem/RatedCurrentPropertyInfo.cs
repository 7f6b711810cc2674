/*
 * Current property whose only own member is its fixed Id; the value and optional available values
 * pass unchanged to CurrentPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.HrcFuseSystem;

public class RatedCurrentPropertyInfo : CurrentPropertyInfo
{
    public RatedCurrentPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value,
        availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.RatedCurrent";
}
