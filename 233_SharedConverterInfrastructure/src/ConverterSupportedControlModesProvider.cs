/*
 * Base for providers that report which control modes a converter supports. A subclass's
 * GetSupportedControlModes picks one of two sources: with no primary order number it asks the
 * portfolio adapter for the modes of the given series, otherwise it looks up the chosen product
 * itself.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces;

namespace Shared.Converter.Infrastructure;

public abstract partial class ConverterSupportedControlModesProvider : IConverterSupportedControlModesProvider
{
    /// <summary>
    /// Fallback set for subclasses; the frequency converter provider returns this same array when
    /// its product has no portfolio data.
    /// </summary>
    protected readonly ControlMode[] DefaultSupportedControlModes = [ControlMode.None, ControlMode.V_f, ControlMode.Vector];

    public abstract IReadOnlyList<ControlMode> GetSupportedControlModes(IReadOnlyList<int> seriesIds);

    protected ConverterSupportedControlModesProvider(IDBAdapterForPortfolioSelection dbAdapterForPortfolioSelection, string primaryOrderNumber)
    {
        DbAdapterForPortfolioSelection = dbAdapterForPortfolioSelection;
        PrimaryOrderNumber = primaryOrderNumber;
    }

    protected string PrimaryOrderNumber { get; }

    private IDBAdapterForPortfolioSelection DbAdapterForPortfolioSelection { get; }

    protected bool IsBaseTypeSelected()
    {
        // A null and an empty order number both count as no base type selected.
        return !string.IsNullOrEmpty(PrimaryOrderNumber);
    }

    protected IReadOnlyList<ControlMode> GetSupportedControlModesForConverterSeries(IReadOnlyList<int> seriesIds)
    {
        return DbAdapterForPortfolioSelection.GetSupportedControlModesForConverterSeries(seriesIds);
    }
}
