/*
 * List property keyed by a fixed Id, with seven predefined string-unit values that callers can use
 * as the selected value or offer as available values. The constructor forwards both arguments to
 * ListPropertyInfo.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class DesignOfSurgeSuppressorPropertyInfo : ListPropertyInfo
{
    public DesignOfSurgeSuppressorPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.AusfuehrungDesUeberspannungsbegrenzers";

    /// <summary>
    /// Stored as an ordinary string option; nothing in this class treats the #NO_DATA# text
    /// differently from the other values.
    /// </summary>
    public static readonly ValueWithUnit NoData = ValueWithUnit.Create("#NO_DATA#", Unit.String);
    /// <summary>
    /// Like the other fields, this instance is created once when the type is initialised and is
    /// then shared.
    /// </summary>
    public static readonly ValueWithUnit WithDiode = ValueWithUnit.Create("Diode", Unit.String);
    public static readonly ValueWithUnit WithDiodeAssemblies = ValueWithUnit.Create("mit Diodenkombination", Unit.String);
    public static readonly ValueWithUnit WithRcElements = ValueWithUnit.Create("mit RC-Glied", Unit.String);
    public static readonly ValueWithUnit WithVaristor = ValueWithUnit.Create("mit Varistor", Unit.String);
    public static readonly ValueWithUnit WithSuppressorDiode = ValueWithUnit.Create("Suppressordiode", Unit.String);
    public static readonly ValueWithUnit WithFullWaveRectification = ValueWithUnit.Create("Vollweggleichrichtung", Unit.String);
}
