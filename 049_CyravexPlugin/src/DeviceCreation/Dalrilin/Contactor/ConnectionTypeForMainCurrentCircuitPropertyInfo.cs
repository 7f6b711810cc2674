/*
 * Defines a list-valued property keyed by a fixed Id string, with four predefined string-unit
 * values. The constructor hands the value and the optional list of available values straight to
 * the base class.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Plugin.DeviceCreation.Dalrilin.Contactor;

public class ConnectionTypeForMainCurrentCircuitPropertyInfo : ListPropertyInfo
{
    public ConnectionTypeForMainCurrentCircuitPropertyInfo(ValueWithUnit value,
        IList<ValueWithUnit>? availableValues = null) : base(value, availableValues)
    {
    }

    internal override string Id => "MainArticleSelection.AusfuehrungDesElektrischenAnschlussesHauptstromkreis";

    /// <summary>
    /// Each field holds one text value with Unit.String and is created once, when the type is
    /// initialised.
    /// </summary>
    public static readonly ValueWithUnit ConnectionBar = ValueWithUnit.Create("Anschlussschiene", Unit.String);
    public static readonly ValueWithUnit SpringLoadedTerminals = ValueWithUnit.Create("Federzuganschluss", Unit.String);
    public static readonly ValueWithUnit BoxTerminal = ValueWithUnit.Create("Rahmenklemme", Unit.String);
    public static readonly ValueWithUnit ScrewTypeTerminals = ValueWithUnit.Create("Schraubanschluss", Unit.String);
}
