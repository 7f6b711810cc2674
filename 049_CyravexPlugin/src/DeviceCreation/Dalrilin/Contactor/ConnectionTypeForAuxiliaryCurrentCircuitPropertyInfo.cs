/*
 * Defines a list-valued property keyed by a fixed Id string, plus two string-unit values that
 * callers can use as the selected value or as entries of the available values list.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class ConnectionTypeForAuxiliaryCurrentCircuitPropertyInfo : ListPropertyInfo
{
    public ConnectionTypeForAuxiliaryCurrentCircuitPropertyInfo(ValueWithUnit value, IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.AusfuehrungDesElektrischenAnschlussesHilfsstromkreis";

    /// <summary>
    /// Both fields are built once, when the type is initialised, and are shared by every user of
    /// the class.
    /// </summary>
    public static readonly ValueWithUnit SpringLoadedTerminals = ValueWithUnit.Create("Federzuganschluss", Unit.String);
    public static readonly ValueWithUnit ScrewTypeTerminals = ValueWithUnit.Create("Schraubanschluss", Unit.String);
}
