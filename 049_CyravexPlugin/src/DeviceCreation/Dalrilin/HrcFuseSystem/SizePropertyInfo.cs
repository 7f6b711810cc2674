/*
 * List property keyed by a fixed Id, offering eight predefined string-unit values from NH000
 * through NH4a. The constructor forwards the value and the optional available values to
 * ListPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.HrcFuseSystem;

public class SizePropertyInfo : ListPropertyInfo
{
    public SizePropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value,
        availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.Size";

    /// <summary>
    /// Declaration order runs NH000, NH00, NH0, NH1 to NH4, then NH4a, but nothing in this class
    /// sorts or compares them. Each instance is built once when the type is initialised.
    /// </summary>
    public static readonly ValueWithUnit Nh000 = ValueWithUnit.Create("NH000", Unit.String);
    public static readonly ValueWithUnit Nh00 = ValueWithUnit.Create("NH00", Unit.String);
    public static readonly ValueWithUnit Nh0 = ValueWithUnit.Create("NH0", Unit.String);
    public static readonly ValueWithUnit Nh1 = ValueWithUnit.Create("NH1", Unit.String);
    public static readonly ValueWithUnit Nh2 = ValueWithUnit.Create("NH2", Unit.String);
    public static readonly ValueWithUnit Nh3 = ValueWithUnit.Create("NH3", Unit.String);
    public static readonly ValueWithUnit Nh4 = ValueWithUnit.Create("NH4", Unit.String);
    public static readonly ValueWithUnit Nh4a = ValueWithUnit.Create("NH4a", Unit.String);
}
