/*
 * List property keyed by a fixed Id, with three predefined string-unit values. The constructor
 * passes the value and the optional available values unchanged to ListPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class MountingPositionPropertyInfo : ListPropertyInfo
{
    public MountingPositionPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.Einbaulage";

    /// <summary>
    /// These shared instances are built once at type initialisation.
    /// </summary>
    public static readonly ValueWithUnit Vertical = ValueWithUnit.Create("senkrecht", Unit.String);
    public static readonly ValueWithUnit Standing = ValueWithUnit.Create("stehend", Unit.String);
    public static readonly ValueWithUnit Hanging = ValueWithUnit.Create("haengend", Unit.String);
}
