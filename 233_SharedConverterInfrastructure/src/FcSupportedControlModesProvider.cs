/*
 * Reports the supported control modes for a frequency converter. With no primary order number, the
 * result comes from the series lookup. With one, the converter's product data is fetched by that
 * number and its portfolio speed control modes are returned, falling back to the base defaults.
 */
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces;

namespace Shared.Converter.Infrastructure;

public class FcSupportedControlModesProvider : ConverterSupportedControlModesProvider
{
    public FcSupportedControlModesProvider(IDBAdapterForFreqConv dbAdapterForFreqConv, IDBAdapterForPortfolioSelection dbAdapterForPortfolioSelection, string primaryOrderNumber)
        : base(dbAdapterForPortfolioSelection, primaryOrderNumber)
    {
        DbAdapterForFreqConv = dbAdapterForFreqConv;
    }

    public override IReadOnlyList<ControlMode> GetSupportedControlModes(IReadOnlyList<int> seriesIds)
    {
        if (!IsBaseTypeSelected())
        {
            return GetSupportedControlModesForConverterSeries(seriesIds);
        }

        // The null-conditional covers both a missing converter and missing portfolio data, and
        // both lead to the defaults; seriesIds is not used on this path.
        var portfolioData = GetFreqConvProductData()?.PortfolioData;
        if (portfolioData == null)
        {
            return DefaultSupportedControlModes;
        }

        return portfolioData.SpeedControlMode;
    }

    private IDBAdapterForFreqConv DbAdapterForFreqConv { get; }

    private FreqConvProductData GetFreqConvProductData()
    {
        return DbAdapterForFreqConv.GetConverter(PrimaryOrderNumber);
    }
}
