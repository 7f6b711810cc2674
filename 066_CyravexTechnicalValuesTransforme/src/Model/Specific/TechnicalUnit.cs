/*
 * Immutable pairing of a PmdKey with a unit name. ToString prints both and writes NULL in place of
 * a null or empty value.
 */
using System.Diagnostics;

namespace Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

[DebuggerDisplay("PmdKey={PmdKey}, Unit={Unit}")]
internal class TechnicalUnit : ITechnicalUnit
{
    public TechnicalUnit(string pmdKey, string unit)
    {
        PmdKey = pmdKey;
        Unit = unit;
    }

    public override string ToString()
    {
        var sourceUnit = !string.IsNullOrEmpty(PmdKey) ? PmdKey : "NULL";
        var targetUnit = !string.IsNullOrEmpty(Unit) ? Unit : "NULL";

        return $"PmdKey={sourceUnit}, Unit={targetUnit}";
    }

    public string PmdKey { get; }
    public string Unit { get; }
}
