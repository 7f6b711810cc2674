/*
 * Serves as the shared base for axis transformer strategies: derived classes build a new portfolio
 * for each axis and call into this class to query the products provider and refresh the product
 * series. CreatePortfolio clones the axis portfolio, applies a caller-supplied edit, then runs
 * QueryAndSetProductSeries, so the query reflects the edited values. A portfolio with no checked
 * motor ends up with no checked gearbox.
 */
using Shared.Axis.DomainModel;
using System.Linq;
using Shared.Axis.DomainModel.Transformation;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons.Axis;

namespace Shared.Axis.DomainServices.Transformation.Strategies;

public abstract class AxisTransformerStrategyBase : IAxisTransformerStrategy
{
    protected readonly IPortfolioProductsProvider _productsProvider;
    /// <summary>
    /// Set by derived Transform implementations, so an instance holds only the last source axis
    /// passed in.
    /// </summary>
    protected AxisTransformData _sourceAxis;

    protected AxisTransformerStrategyBase(IPortfolioProductsProvider productsProvider)
    {
        _productsProvider = productsProvider;
    }

    public abstract IReadOnlyList<AxisTransformResult> Transform(AxisTransformData sourceAxis,
        IEnumerable<AxisTransformData> additionalAxes, CancellationToken cancelToken);

    protected PortfolioSelectionData CreatePortfolio(AxisTransformData axis, CancellationToken cancelToken,
        Action<PortfolioSelectionData> action)
    {
        ArgumentNullException.ThrowIfNull(axis);

        var portfolioData = axis.Portfolio.Clone();
        // A null action is allowed and yields an unchanged clone, which is still queried.
        action?.Invoke(portfolioData);
        QueryAndSetProductSeries(axis, portfolioData, cancelToken);
        return portfolioData;
    }

    protected void QueryAndSetProductSeries(AxisTransformData axis, PortfolioSelectionData data,
        CancellationToken cancelToken)
    {
        ArgumentNullException.ThrowIfNull(axis);
        ArgumentNullException.ThrowIfNull(data);

        // Query values come from the edited data, not the axis's original portfolio, so the new
        // kind determines which products are requested.
        var products = _productsProvider.Provide(QueryHelper.GetMotorQueryValues(data),
            QueryHelper.GetFrequencyConverterQueryValues(data), cancelToken);
        data.MotorFreqConverterCombinations = products.MotorFreqConvCombinations;
        data.MotorGearboxCombinations = products.MotorGearboxCombinations;

        // Previous selections are read from the axis's original portfolio rather than from the
        // edited data.
        var oldGearboxList = axis.Portfolio.GearboxSeries;
        var oldMotorList = axis.Portfolio.MotorSeries;
        var oldFcList = axis.Portfolio.FrequencyConverterSeries;
        // Previous choices are carried through GetExtendedListByName and GetSelections only when
        // all three lists exist. If any one is null, all three take the provider's options as
        // returned.
        if (oldGearboxList is not null && oldMotorList is not null && oldFcList is not null)
        {
            var gearboxList = products.GearboxOptions.GetExtendedListByName(oldGearboxList).ToArray();
            var motorList = products.MotorOptions.GetExtendedListByName(oldMotorList).ToArray();
            var freqConvList = products.FreqConvOptions.GetExtendedListByName(oldFcList).ToArray();

            data.GearboxSeries = gearboxList.GetSelections(products.GearboxOptions).ToArray();
            data.MotorSeries = motorList.GetSelections(products.MotorOptions).ToArray();
            data.FrequencyConverterSeries = freqConvList.GetSelections(products.FreqConvOptions).ToArray();
        }
        else
        {
            data.GearboxSeries = products.GearboxOptions;
            data.MotorSeries = products.MotorOptions;
            data.FrequencyConverterSeries = products.FreqConvOptions;
        }

        // If no motor is checked, including when the motor list is empty, every gearbox is
        // unchecked.
        if (data.MotorSeries.All(m => !m.IsChecked))
        {
            foreach (var gb in data.GearboxSeries)
            {
                gb.IsChecked = false;
            }
        }
    }
}
