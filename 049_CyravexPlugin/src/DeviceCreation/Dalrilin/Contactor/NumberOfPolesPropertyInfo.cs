/*
 * List property that adds only its fixed Id; unlike the neighbouring list properties it declares
 * no static option values.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class NumberOfPolesPropertyInfo : ListPropertyInfo
{
    public NumberOfPolesPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.Polzahl";
}
