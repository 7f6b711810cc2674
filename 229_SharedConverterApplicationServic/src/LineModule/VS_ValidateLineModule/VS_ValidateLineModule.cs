// Line module validation service (missing from the first commit): dimensions the DC link's selected line module with the calculation helpers of this part.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Converter.ApplicationServices.LineModule.CommonCalculations;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.Common.Validation;
using Shared.Converter.DomainModel.LineModule.ProductData;
using Shared.Converter.DomainModel.LineModule.ProductData.Combi;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Converter.DomainServices.Common.ConfigurationConsequences;
using Shared.DCLink.DomainServices.Interfaces.Database;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Shared.Converter.ApplicationServices.LineModule.VS_ValidateLineModule;

/// <summary>
/// Dimensions the line module selected for a DC link. It looks up the module's product data and
/// asks the configurator for the configuration status. It passes both, with the DC link, cable,
/// combi and capacitor data, to the calculation helper. It returns the dimensioning status together
/// with the combi and parallel-connection figures.
/// </summary>
public class VS_ValidateLineModule : ServiceBase<ValidateLineModuleInput, ValidateLineModuleResult>, IVS_ValidateLineModule
{
    /// <summary>
    /// Passed to the ServiceBase constructor together with a normal task priority.
    /// </summary>
    private const int MaxRequestTableSize = 25;

    private readonly IConfigurator _configurator;
    private readonly ILineModuleCalculationHelper _calculationHelper;
    private readonly IDBAdapterForDcLink _dbAdapterForDcLink;

    public VS_ValidateLineModule(IServiceInfrastructure serviceInfrastructure, IConfigurator configurator,
        ILineModuleCalculationHelper calculationHelper, IDBAdapterForDcLink dbAdapterForDcLink)
        : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    {
        _configurator = configurator;
        _calculationHelper = calculationHelper;
        _dbAdapterForDcLink = dbAdapterForDcLink;
    }

    /// <summary>
    /// Returns null for missing input and a fixed error result for an order number without product
    /// data. Otherwise it returns the full dimensioning result, passing the cancel token to the
    /// configurator and the calculation helper.
    /// </summary>
    protected override ValidateLineModuleResult JobFunction(ValidateLineModuleInput input, CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        // Without a selected module or its DC link data there is nothing to dimension.
        if (input?.LineModuleData == null || input.DcLinkDataInput == null || string.IsNullOrWhiteSpace(input.SelectedConverterOrderNumber))
        {
            return null;
        }

        // An unknown product is reported as a validation error through the product-in-database status.
        if (!input.LineModuleData.TryGetProductData(input.SelectedConverterOrderNumber, out BaseLineModuleProductData productData)
            || productData == null)
        {
            // All status parts are fresh default objects and the validation result given is Error.
            // The result reports zero cable length, no unassigned axes, zero counts and an
            // unsupported parallel connection.
            var notInDatabase = new LineModuleDimensioningStatus(new DimensioningStatusPower(), new DimensioningStatusEnvironment(),
                new DimensioningStatusMisc(), ValidationResult.Error, new DeratingFactors());
            return new ValidateLineModuleResult(notInDatabase, ConfigurationEngineServiceResult.Empty, 0, Array.Empty<string>(), 0, 0, false);
        }

        // Both stay null when there is no builder or it returns no config input. The helper then
        // receives null configuration consequences, and the result is built from a null status.
        IConfigurationStatus configurationStatus = null;
        LineModuleConfigurationConsequences configurationConsequences = null;
        var configInput = input.ConfigInputBuilder?.CreateConfigInput();
        if (configInput != null)
        {
            configurationStatus = _configurator?.GetStatus(configInput.OrderNumbers, configInput.ConfigContext, configInput.CultureInfo, cancelToken);
            // Checked right after the configurator call, so a cancellation during it stops the job
            // before the consequences are extracted.
            cancelToken.ThrowIfCancellationRequested();
            configurationConsequences = ExtractLineModuleConfigurationConsequencies.ExtractDimensioningData(configurationStatus);
        }

        // The selected module is already part of the DC link's capacitances, as for the selected base type's details.
        var combiAssignedAxisIds = input.CombiAssignedAxisIds ?? new Dictionary<string, CombiSlotType>();
        // Only the first capacitor module of the DC link is looked up. Its capacitance, or null
        // when no data comes back, goes to the helper.
        var capacitorModuleData = _dbAdapterForDcLink.GetCapacitorModule(input.DcLinkDataInput.CapacitorModules.FirstOrDefault());
        var dimensioningData = _calculationHelper.GetLineModuleDimensioningData(productData,
            input.DcLinkDataInput,
            combiAssignedAxisIds,
            input.CableDataForLineModule,
            configurationConsequences,
            input.MotorModuleDataForLineModuleCombi,
            userSelection: false,
            shouldRemoveInternalCapacities: false,
            ignoreCheck: false,
            input.NumberOfParallelConnections,
            selectedLineModuleDcLinkCapacity: null,
            capacitorModuleCapacitance: capacitorModuleData?.Capacitance,
            cancelToken);

        // These defaults stay for products that are not combi modules: no unassigned axes and an
        // expansion count of 0.
        IEnumerable<string> unassignedAxisIds = Array.Empty<string>();
        var expansionMotorModuleMaxAxesCount = 0;
        if (productData is CombiProductData combiProductData)
        {
            // ToArray stores a finished array in the result rather than a possibly deferred
            // sequence.
            unassignedAxisIds = _calculationHelper.GetUnassignedAxisIds(combiAssignedAxisIds, input.DcLinkDataInput.AssignedAxisIds, combiProductData).ToArray();
            expansionMotorModuleMaxAxesCount = combiProductData.CombiCombinationsData.ExpansionMotorModuleMaxAxesCount;
        }

        // The parallel count is supported when it does not exceed MaxParallel. With MaxParallel 2,
        // two connections give true and three give false.
        var maxParallel = productData.GeneralData.MaxParallel;
        return new ValidateLineModuleResult(dimensioningData.DimensioningStatus,
            ConfigurationEngineServiceResult.CreateFrom(configurationStatus),
            dimensioningData.EffectivePowerCableLength,
            unassignedAxisIds,
            expansionMotorModuleMaxAxesCount,
            maxParallel,
            input.NumberOfParallelConnections <= maxParallel);
    }
}
