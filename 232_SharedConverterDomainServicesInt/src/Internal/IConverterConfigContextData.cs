using Siemens.Sizer.Significance;

namespace Shared.Converter.DomainServices.Interfaces.Internal;

/// <summary>
/// Data provider for converter configuration context.
/// </summary>
public interface IConverterConfigContextData
{
    /// <summary>
    /// Every getter here returns null when no converter is selected or the value is unavailable.
    /// </summary>
    SZDouble? GetRatedPowerOfSelectedConverter();

    SZDouble? GetRatedCurrentOfSelectedConverter();

    int? GetSelectedConverterSeriesId();

    int? GetDefaultIpProtectionLevel();
}
