/*
 * Declares one query returning the portfolio selection settings for converters.
 */
using Shared.Converter.DomainModel.Common;

namespace Shared.Converter.DomainServices.Interfaces.Common;

public interface IAxisDataForConverters
{
    BasePortfolioSelectionSettings GetPortfolioSelectionSettings();
}
