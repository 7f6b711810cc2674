// Missing type of this part, written from its callers (IecConstants' tables, SupportedValuesIecFeeder, 090's BaseFilterTest).
namespace Siemens.Dalrilin.CPD.Common
{
    /// <summary>
    /// A motor power in watts and its rated current in amperes, and whether the pair applies fused, fuseless or both.
    /// </summary>
    public readonly record struct PowerCurrentPair(int Power, double Current, PowerCurrentPairProtection Protection);
}
