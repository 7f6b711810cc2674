// Whole-number option of the Sinumerik configurators (missing from the first commit).
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Structure;

/// <summary>
/// Min, Max and Step describe the range offered for Value; ValueProvidedExternally marks a value that
/// is (partly) given by connected devices.
/// </summary>
public abstract class IntegerOption : Option
{
    protected IntegerOption(ILocalizationService localizationService) : base(localizationService)
    {
    }

    public abstract int Max { get; }

    public abstract int Min { get; }

    public abstract int Step { get; }

    public abstract int Value { get; set; }

    public abstract bool ValueProvidedExternally { get; }
}
