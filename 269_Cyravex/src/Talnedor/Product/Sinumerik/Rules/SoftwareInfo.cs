// One software article offered for a Sinumerik device (missing from the first commit): its order number, its price
// and the quantity already in the configuration, as MultiAxesSoftwareInfo and SafetyIntegratedSoftwareInfo build it.
namespace Cyravex.Talnedor.Product.Sinumerik.Rules;

internal readonly struct SoftwareInfo(string mlfb, decimal? price, int count)
{
    public string Mlfb { get; } = mlfb;

    public decimal? Price { get; } = price;

    public int Count { get; } = count;
}
