using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Shared.Axis.DomainServices.Interfaces;

/// <summary>
/// Axis data for frequency converter sizing: the axis' frequency converter portfolio selection settings.
/// </summary>
public interface IAxisDataForFC : IAxisDataForConverters
{
    new FreqConvPortfolioSelectionSettings GetPortfolioSelectionSettings();
}
