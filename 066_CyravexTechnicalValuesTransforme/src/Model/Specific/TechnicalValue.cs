/*
 * Immutable technical value that ties an Mlfb and a PmdKey to a value with its unit. ToString
 * prints all four parts and writes NULL for any part that is null or empty.
 */
using System.Diagnostics;
using Cyravex.Shared.Units;

namespace Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

[DebuggerDisplay("Mlfb={Mlfb}, Key={PmdKey}, ValueWithUnit={ValueWithUnit}")]
internal class TechnicalValue : ITechnicalValueWithUnit
{
    public TechnicalValue(string mlfb, string pmdKey, ValueWithUnit valueWithUnit)
    {
        Mlfb = mlfb;
        PmdKey = pmdKey;
        ValueWithUnit = valueWithUnit;
    }

    public override string ToString()
    {
        var mlfbText = !string.IsNullOrEmpty(Mlfb) ? Mlfb : "NULL";
        var pmdKeyText = !string.IsNullOrEmpty(PmdKey) ? PmdKey : "NULL";
        // The value is shown through AsDisplayValue(null), the same form the value comparer uses,
        // so the printed text matches what equality is judged on.
        var valueText = !string.IsNullOrEmpty(ValueWithUnit.AsDisplayValue(null))
            ? ValueWithUnit.AsDisplayValue(null)
            : "NULL";
        // The unit is printed by its symbol, not its name.
        var unitText = !string.IsNullOrEmpty(ValueWithUnit.Unit.Symbol) ? ValueWithUnit.Unit.Symbol : "NULL";

        return $"{nameof(Mlfb)}={mlfbText}, {nameof(PmdKey)}={pmdKeyText}, Value={valueText}, Unit={unitText}";
    }

    public string Mlfb { get; }
    public string PmdKey { get; }
    public ValueWithUnit ValueWithUnit { get; }
}
