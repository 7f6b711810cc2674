// Numeric option with decimals of the Sinumerik configurators (missing from the first commit).
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Structure;

/// <summary>
/// Min, Max and Step describe the range offered for Value; DecimalPlaces how many decimals are shown.
/// </summary>
public abstract class DoubleOption : Option
{
    protected DoubleOption(ILocalizationService localizationService) : base(localizationService)
    {
    }

    public abstract int DecimalPlaces { get; }

    public abstract double Max { get; }

    public abstract double Min { get; }

    public abstract double Step { get; }

    public abstract double Value { get; set; }

    public abstract bool ValueProvidedExternally { get; }
}
