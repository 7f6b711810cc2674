// Written for this build (no file held it): the job of SS_GetAuxiliaryCurrentConsumption, the 24 V auxiliary current needs of a converter and what hangs on it.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.ServiceBaseEx;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainServices.FrequencyConverter.FreqConvCalculations;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Siemens.Sizer.Significance;

namespace Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetAuxiliaryCurrentConsumption;

/// <summary>
/// Builds the consumer-needs tree of the primary consumer (the converter's articles from the converter database; the
/// motor, the external sensor modules, terminal modules and hubs as secondary consumers) and its totals, to which the
/// extra currents of the input are added.
/// </summary>
public class GetAuxiliaryCurrentConsumptionServiceJob : ServiceJobExBase<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult>
{
    /// <summary>
    /// Consumption type of a product's own 24 V need (the converter database marks intrinsic consumption with it);
    /// every other type is a sub consumption of that product.
    /// </summary>
    private const string IntrinsicConsumptionType = "24V";

    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;

    public GetAuxiliaryCurrentConsumptionServiceJob(IServiceInfrastructure serviceInfrastructure, IDBAdapterForFreqConv dbAdapterForFreqConv)
        : base(serviceInfrastructure)
    {
        _dbAdapterForFreqConv = dbAdapterForFreqConv;
    }

    public override GetAuxiliaryCurrentConsumptionResult Execute(GetAuxiliaryCurrentConsumptionInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        progress?.Report(1, cancelToken);

        AuxPrimaryCurrentConsumer primary = input?.AuxPrimaryCurrentConsumer;
        if (primary == null)
        {
            progress?.Report(100, cancelToken);
            return new GetAuxiliaryCurrentConsumptionResult(null, input?.ExtraRatedCurrent, input?.ExtraPeakCurrent);
        }

        // The converter: all its articles, each counted once per entry (the caller repeats an article per unit).
        var primaryConsumptions = (primary.PrimaryConsumers ?? Enumerable.Empty<(string, string)>())
            .SelectMany(article => _dbAdapterForFreqConv.GetAuxCurrentConsumptionsForFreqConv(article.Item1, article.Item2) ?? new List<AuxCurrentConsumption>())
            .ToList();
        cancelToken.ThrowIfCancellationRequested();

        var secondaryNeeds = new List<AuxiliaryCurrentConsumerNeeds>();
        foreach (var secondary in primary.SecondaryConsumers ?? new List<AuxSecondaryCurrentConsumer>())
        {
            var consumptions = input.AuxCurrentProviderMotor?.GetAuxCurrentConsumption(secondary.OrderNumber, secondary.ShortOptions) ?? new List<AuxCurrentConsumption>();
            var series = secondary.ProductDataId != null ? input.AuxCurrentProviderMotor?.GetProductSeriesName(secondary.ProductDataId, cancelToken) : null;
            secondaryNeeds.Add(CreateNeeds(secondary.ProductType, string.IsNullOrEmpty(series) ? secondary.OrderNumber : series, consumptions));
        }

        // Sensor modules integrated in the motor are supplied with it; the ones in the cabinet (external) draw on the converter's supply.
        foreach (var (sensorModule, isExternal) in primary.SensorModuleConsumers ?? new List<(Shared.Common.DomainModel.Commons.PowerSupply24V.SmcFor24VInput, bool)>())
        {
            if (!isExternal || sensorModule == null)
            {
                continue;
            }

            var consumptions = input.AuxCurrentProviderSensorModules?.GetAuxCurrentConsumption(sensorModule.OrderNumber ?? string.Empty, string.Empty) ?? new List<AuxCurrentConsumption>();
            secondaryNeeds.Add(CreateNeeds(ProductType.__Unknown__, string.IsNullOrEmpty(sensorModule.Name) ? sensorModule.OrderNumber : sensorModule.Name, consumptions));
        }

        foreach (var consumer in (primary.TerminalModuleConsumers ?? new List<Shared.Common.DomainModel.Commons.PowerSupply24V.Simple24VConsumer>())
                     .Concat(primary.HubConsumers ?? new List<Shared.Common.DomainModel.Commons.PowerSupply24V.Simple24VConsumer>()))
        {
            var consumptions = _dbAdapterForFreqConv.GetAuxCurrentConsumptionsForFreqConv(consumer.OrderNumber ?? string.Empty, string.Empty) ?? new List<AuxCurrentConsumption>();
            secondaryNeeds.Add(CreateNeeds(ProductType.__Unknown__, consumer.Name, consumptions));
        }
        cancelToken.ThrowIfCancellationRequested();

        var consumerNeeds = CreateNeeds(primary.ProductType, GetPrimarySeries(primary), primaryConsumptions, secondaryNeeds);

        var (totalRated, totalPeak) = consumerNeeds.GetTotalCurrents();
        var result = new GetAuxiliaryCurrentConsumptionResult(consumerNeeds, Add(totalRated, input.ExtraRatedCurrent), Add(totalPeak, input.ExtraPeakCurrent));

        progress?.Report(100, cancelToken);
        return result;
    }

    private string GetPrimarySeries(AuxPrimaryCurrentConsumer primary)
    {
        if (primary.ProductDataId is BaseProductDataId dataId)
        {
            var productData = _dbAdapterForFreqConv.GetFrequencyConverterByID(dataId);
            if (productData?.GeneralData != null)
            {
                return productData.GeneralData.Series;
            }
        }

        return primary.PrimaryConsumers?.Select(c => c.Item1).FirstOrDefault() ?? string.Empty;
    }

    /// <summary>
    /// The intrinsic consumptions of a product are summed into its own need, the others stay sub consumptions.
    /// </summary>
    private static AuxiliaryCurrentConsumerNeeds CreateNeeds(ProductType type, string series, IEnumerable<AuxCurrentConsumption> consumptions,
        IEnumerable<AuxiliaryCurrentConsumerNeeds> secondaryNeeds = null)
    {
        AuxCurrentConsumption intrinsic = null;
        var subConsumptions = new List<AuxCurrentConsumption>();
        foreach (var consumption in consumptions.Where(c => c != null))
        {
            if (consumption.Type == IntrinsicConsumptionType)
            {
                intrinsic = intrinsic == null ? consumption.Clone() : intrinsic.AddCurrent(consumption);
            }
            else
            {
                subConsumptions.Add(consumption);
            }
        }

        return new AuxiliaryCurrentConsumerNeeds(type, series ?? string.Empty, intrinsic, subConsumptions,
            secondaryNeeds?.ToList() ?? new List<AuxiliaryCurrentConsumerNeeds>());
    }

    private static SZDouble? Add(SZDouble total, SZDouble? extra)
    {
        if (!extra.HasValue)
        {
            return total;
        }

        return new SZDouble(total.Value + extra.Value.Value, System.Math.Min(total.SigDigits, extra.Value.SigDigits));
    }
}
