/*
 * Immutable holder that ties an Mlfb string and a bit number to a values string, all fixed at
 * construction.
 */
namespace Cyravex.TechnicalValuesTransformer.Core.Model.Specific;

internal class MlfbTechValue
{
    public MlfbTechValue(string mlfb, int bit, string values)
    {
        Mlfb = mlfb;
        Bit = bit;
        Values = values;
    }

    public int Bit { get; }

    public string Mlfb { get; }

    public string Values { get; }
}
