/*
 * Answers whether a product series or a terminal module is available.
 */
namespace Shared.Common.Infrastructure.Commons;

public interface IProductSeriesFeatureFilter
{
    bool IsAvailable(int seriesId);

    bool IsAvailableTerminalModule(string terminalModuleName);
}
