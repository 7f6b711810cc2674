using Shared.Common.DomainModel;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.Converter.DomainServices.Interfaces.FrequencyConverter;

/// <summary>
/// Provides the frequency converter portfolio selection settings
/// </summary>
public interface IFreqConvPortfolioSelectionSettingsProvider : ICloneable<IFreqConvPortfolioSelectionSettingsProvider>
{
    /// <summary>
    /// Each call to Create produces the frequency converter portfolio settings.
    /// </summary>
    FreqConvPortfolioSelectionSettings Create();
}
