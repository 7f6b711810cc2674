/*
 * Builds the line module details for one order number: it checks the input, looks up the product
 * data, gets configuration consequences, then asks the calculation helper for dimensioning data
 * and base-type data. For combi products, HandleCombiProductData also adds pulse-frequency data,
 * the axis validation result, a combi base type and the unassigned axes. GetSuccessorBaseTypeData
 * runs the same pipeline for the successor product, if there is one, so both results travel
 * together. The only shared state is the injected dependencies, set once in the constructor.
 * JobFunction is the single entry point that calls the other methods.
 */
using System.Collections;

namespace Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleDetails
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using Siemens.Sizer.ConfigurationEngineInterface;
    using Shared.Common.DomainModel.Commons.Enums;
    using DCLink.DomainModel;
    using DCLink.DomainServices.Interfaces.Database;
    using DomainModel.Common.ProductData;
    using DomainModel.LineModule;
    using DomainModel.LineModule.Combi;
    using DomainModel.LineModule.ProductData;
    using DomainModel.LineModule.ProductData.Combi;
    using DomainServices.Common.ConfigurationConsequences;
    using DomainServices.Interfaces.Common;
    using DomainServices.Interfaces.Database;
    using LineModule.Combi.Common;
    using CommonCalculations;
    using Common;
    using Siemens.Sizer.Significance;
    using Shared.Common.ApplicationServices.Commons;

    public class SS_GetLineModuleDetails : ServiceBase<GetLineModuleDetailsInput, GetLineModuleDetailsResult>, ISS_GetLineModuleDetails
    {
        /// <summary>
        /// Handed to the base class constructor together with Normal task priority.
        /// </summary>
        private const int MaxRequestTableSize = 50;
        private readonly IConfigurator _configurator;
        private readonly ILineModuleCalculationHelper _calculationHelper;
        private readonly IDBAdapterForMotorModules _dbAdapterForMotorModules;
        private readonly Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForSysConstr _dbAdapterForSysConstr;
        private readonly IDBAdapterForDcLink _dbAdapterForDcLink;
        private readonly IAxisValidator _axisValidator;

        /// <summary>
        /// Stores the dependencies without null checks, so a missing adapter only fails when it is
        /// first used. The configurator is the only dependency called through a null-conditional.
        /// </summary>
        public SS_GetLineModuleDetails(IServiceInfrastructure serviceInfrastructure,
            IConfigurator configurator,
            ILineModuleCalculationHelper calculationHelper,
            IDBAdapterForMotorModules dbAdapterForMotorModules,
            Shared.Common.DomainServices.Interfaces.Database.IDBAdapterForSysConstr dbAdapterForSysConstr,
            IDBAdapterForDcLink dbAdapterForDcLink,
            IAxisValidator axisValidator)
            : base(serviceInfrastructure, Shared.Common.ApplicationServices.Commons.TaskScheduling.TaskPriority.Normal,
                  MaxRequestTableSize)
        {
            _configurator = configurator;
            _calculationHelper = calculationHelper;
            _dbAdapterForMotorModules = dbAdapterForMotorModules;
            _dbAdapterForSysConstr = dbAdapterForSysConstr;
            _dbAdapterForDcLink = dbAdapterForDcLink;
            _axisValidator = axisValidator;
        }

        /// <summary>
        /// An input that fails CheckInputParameters, or an order number with no product data, gives
        /// an empty result. An unknown order number gives a result flagged false that still carries
        /// successor data. Otherwise it returns the full result flagged true.
        /// </summary>
        protected override GetLineModuleDetailsResult JobFunction(GetLineModuleDetailsInput input,
            Shared.Common.ApplicationServices.Commons.Progress.CancelableProgress<int> progress,
            CancellationToken cancelToken)
        {
            // After this check the order number is not blank, so hasValidInputData below comes
            // down to productDataAvailable.
            if (!CheckInputParameters(input))
            {
                return new GetLineModuleDetailsResult();
            }

            var productDataAvailable =
                input.LineModuleData.TryGetProductData(input.OrderNumber, out BaseLineModuleProductData productData);
            var hasValidInputData = string.IsNullOrEmpty(input.OrderNumber) || productDataAvailable;

            // Migration Warning
            var hasSuccessor = Motor.ApplicationServices.Common.SuccessorProductHelper
                .HasSuccessorProduct(_dbAdapterForSysConstr, input.OrderNumber);
            // Computed before the validity check, so the result flagged false still reports the
            // successor base type and the successor flag.
            var successorBaseTypeData = GetSuccessorBaseTypeData(input, cancelToken);

            if (!hasValidInputData)
            {
                // The false flag marks the data as not found, where the full result at the end
                // passes true.
                return new(input.OrderNumber, input.Series, successorBaseTypeData, false, hasSuccessor);
            }

            // Additional check because ReSharper/Resharper does not detect this situation.
            if (productData == null)
            {
                return new GetLineModuleDetailsResult();
            }

            // Stays null when there is no ConfigInputBuilder or it yields no config input, and the
            // dimensioning then runs without configuration consequences.
            LineModuleConfigurationConsequences? configurationConsequences = null;
            var configInput = input.ConfigInputBuilder?.CreateConfigInput();
            if (configInput is not null)
            {
                var consequences = _configurator?.GetStatus(
                    configInput.OrderNumbers,
                    configInput.ConfigContext,
                    configInput.CultureInfo,
                    cancelToken);
                configurationConsequences = ExtractLineModuleConfigurationConsequencies.ExtractDimensioningData(consequences);
            }

            // Only the first capacitor module counts. With an empty list FirstOrDefault gives
            // null, and the capacitance passed on becomes null whenever no module data comes back.
            var capacitorModuleOrderNumber = input.DcLinkDataInput.CapacitorModules.FirstOrDefault();
            var capacitorModuleData = _dbAdapterForDcLink.GetCapacitorModule(capacitorModuleOrderNumber);

            // No DC-link capacity is preselected here, so the helper works from the DC-link input
            // and the capacitor capacitance alone.
            var dimensioningData = _calculationHelper.GetLineModuleDimensioningData(productData,
                input.DcLinkDataInput,
                input.CombiAssignedAxisIds,
                input.CableDataForLineModule,
                configurationConsequences,
                input.MotorModuleDataForLineModuleCombi,
                input.UserSelectionOnBaseTypeList,
                input.ShouldRemoveInternalCapacities,
                input.IgnoreCheck,
                input.NumberOfParallelConnections,
                selectedLineModuleDcLinkCapacity: null,
                capacitorModuleCapacitance: capacitorModuleData?.Capacitance,
                cancelToken);

            var baseTypeData = _calculationHelper.GetLineModuleBaseTypeData(productData, dimensioningData, true);

            // For a non-combi product the tuple holds no axes, an all-null pulse result,
            // AxisValidationResult.Empty and the same baseTypeData that went in.
            var (unassignedCombiAxes, pulseFrequencyData, axisValidationResult, combiBaseTypeData) =
                HandleCombiProductData(input, productData, baseTypeData, cancelToken);

            if (combiBaseTypeData is not null)
            {
                baseTypeData = combiBaseTypeData;
            }

            // Counts the combi slots whose motor reports a brake selected.
            // MotorModuleDataForLineModuleCombi is not null-checked, so it must be present.
            var numberOfCombiAssignedAxes = input.MotorModuleDataForLineModuleCombi.CombiSlotData
                .Count(x => x.MotorDataForLineModuleCombi.IsBrakeSelectedOnMotor());

            // The pulse-frequency data is left out when there is no ConfigInputBuilder, even for
            // combi products.
            return new GetLineModuleDetailsResult(
                productData.GeneralData.OrderNumber,
                productData.GeneralData.Series,
                baseTypeData,
                successorBaseTypeData,
                dimensioningData,
                configurationConsequences,
                unassignedCombiAxes,
                true,
                numberOfCombiAssignedAxes,
                input.ConfigInputBuilder is null ? null : pulseFrequencyData,
                axisValidationResult,
                hasSuccessor,
                input.NumberOfParallelConnections);
        }

        /// <summary>
        /// Repeats the main pipeline for the successor order number, but without configuration
        /// consequences, and keeps only the base-type part of the combi handling. Returns null when
        /// no successor info exists or the successor is missing from LineModuleData.
        /// </summary>
        private LineModuleBaseTypeData GetSuccessorBaseTypeData(GetLineModuleDetailsInput input, CancellationToken cancellationToken)
        {
            var successorProductInfo = Motor.ApplicationServices.Common.SuccessorProductHelper
                .GetSuccessorProductInfo(_dbAdapterForSysConstr, input.OrderNumber);

            if (successorProductInfo is null)
            {
                return null;
            }

            var successorProductFound = input.LineModuleData
                .TryGetProductData(
                    successorProductInfo?.SuccessorOrderNumber,
                    out BaseLineModuleProductData successorProductData);

            if (!successorProductFound)
            {
                return null;
            }

            // Same capacitor lookup as in JobFunction, so the predecessor and the successor are
            // dimensioned against the same capacitance.
            var capacitorModuleOrderNumber = input.DcLinkDataInput.CapacitorModules.FirstOrDefault();
            var capacitorModuleData = _dbAdapterForDcLink.GetCapacitorModule(capacitorModuleOrderNumber);

            var successorDimensioningData = _calculationHelper.GetLineModuleDimensioningData(successorProductData,
                input.DcLinkDataInput,
                input.CombiAssignedAxisIds,
                input.CableDataForLineModule,
                null,
                input.MotorModuleDataForLineModuleCombi,
                input.UserSelectionOnBaseTypeList,
                input.ShouldRemoveInternalCapacities,
                input.IgnoreCheck,
                input.NumberOfParallelConnections,
                selectedLineModuleDcLinkCapacity: null,
                capacitorModuleCapacitance: capacitorModuleData?.Capacitance,
                cancellationToken);

            var successorBaseTypeData = _calculationHelper
                .GetLineModuleBaseTypeData(successorProductData, successorDimensioningData, true);

            // The axes, the pulse data and the validation result of the successor are dropped;
            // only its combi base type replaces the plain one.
            var (_, _, _, combiBaseTypeData) =
                HandleCombiProductData(input, successorProductData, successorBaseTypeData, cancellationToken);

            if (combiBaseTypeData is not null)
            {
                successorBaseTypeData = combiBaseTypeData;
            }

            return successorBaseTypeData;
        }

        /// <summary>
        /// Returns the defaults below unchanged for non-combi products. For CombiProductData it
        /// fills all four tuple members, and the base type becomes a CombiBaseTypeData wrapping the
        /// one passed in.
        /// </summary>
        private (IEnumerable<string> unassignedAxes, GetPulseFrequencyDataResult pulseFrequencyDataResult, AxisValidationResult validationResult, LineModuleBaseTypeData baseTypeData) HandleCombiProductData(
            GetLineModuleDetailsInput input,
            BaseLineModuleProductData productData,
            LineModuleBaseTypeData baseTypeData,
            CancellationToken cancellationToken)
        {
            IEnumerable<string> unassignedAxes = Array.Empty<string>();
            var pulseFrequencyDataResult = new GetPulseFrequencyDataResult(null, null, null, null);
            var validationResult = AxisValidationResult.Empty;

            if (productData is CombiProductData combiProductData)
            {
                // The expansion modules come only from the input order numbers and end up in
                // CombiBaseTypeData, not in the pulse or validation work.
                var expansion1MotorModuleData =
                    _calculationHelper.GetExpansionCombiMotorModuleData(
                        input.MotorModuleDataForLineModuleCombi.ExpansionMotorModuleDataInput
                            .Expansion1MotorModuleOrderNumber);
                var expansion2MotorModuleData =
                    _calculationHelper.GetExpansionCombiMotorModuleData(
                        input.MotorModuleDataForLineModuleCombi.ExpansionMotorModuleDataInput
                            .Expansion2MotorModuleOrderNumber);

                var axisValidationInput = input.AxisValidationInput;
                // The first three motor modules of the combination are always passed. The fourth
                // becomes null when the combination has none, and GetPulseFrequencyDataResult then
                // leaves its slot null.
                var getPulseFrequencyDataInput = new GetPulseFrequencyDataInput(
                    new MotorModuleDataInput(
                        combiProductData.CombiCombinationsData.CombiMotorModule1.OrderNumber,
                        combiProductData.CombiCombinationsData.CombiMotorModule1.SeriesId),
                    new MotorModuleDataInput(
                        combiProductData.CombiCombinationsData.CombiMotorModule2.OrderNumber,
                        combiProductData.CombiCombinationsData.CombiMotorModule2.SeriesId),
                    new MotorModuleDataInput(
                        combiProductData.CombiCombinationsData.CombiMotorModule3.OrderNumber,
                        combiProductData.CombiCombinationsData.CombiMotorModule3.SeriesId),
                    combiProductData.CombiCombinationsData.CombiMotorModule4 is null
                        ? null
                        : new MotorModuleDataInput(
                            combiProductData.CombiCombinationsData.CombiMotorModule4.OrderNumber,
                            combiProductData.CombiCombinationsData.CombiMotorModule4.SeriesId));

                pulseFrequencyDataResult = GetPulseFrequencyDataResult(getPulseFrequencyDataInput, cancellationToken);

                // When the combi base type has changed, each internal axis keeps its own settings
                // but gets its pulse frequency reset to the first available entry for its slot.
                // Its control mode falls back to the default when it had no converter settings.
                if ( input.CombiBaseTypeChanged )
                {
                    var newMotorIntenalAxes = new Dictionary<CombiSlotId, CombiMotorModuleDetailsInput>();
                    foreach ((CombiSlotId slotId, CombiMotorModuleDetailsInput internalAxisInput) in axisValidationInput.InternalAxes)
                    {
                        // Slot types outside Spindle and Feed1 to Feed3 give null here, so that
                        // axis gets a null pulse frequency.
                        var pulseFrequency = GetPulseFrequencyData(pulseFrequencyDataResult, slotId.Type);
                        var converterSettings = new Shared.Converter.DomainModel.Common.ConverterSettings(
                            internalAxisInput.ConverterSettings?.SelectedControlMode ?? default,
                            pulseFrequency?.AvailablePulseFrequencies.FirstOrDefault());

                        var newInternalAxisInput = new CombiMotorModuleDetailsInput(
                            internalAxisInput.MotorData4ConverterDimensioning,
                            internalAxisInput.ConfigInputBuilder,
                            internalAxisInput.DimensioningSpecifications,
                            converterSettings,
                            internalAxisInput.PortfolioSelectionSettings,
                            internalAxisInput.ApplyExtendedChecks,
                            internalAxisInput.CpuPulseFrequencyLimitForConverter);

                        newMotorIntenalAxes.Add(slotId, newInternalAxisInput);
                    }

                    // The rebuilt axes replace the internal motor modules only in the local copy
                    // used for validation; input.AxisValidationInput itself is not reassigned.
                    axisValidationInput = axisValidationInput.CloneWithNewInternalMotorModules(newMotorIntenalAxes);
                }
                else
                {
                    // Without a base-type change the user's previous choices are carried over:
                    // each slot type's axis input is merged into the freshly read pulse data. When
                    // a slot type is absent, FirstOrDefault gives a default pair whose Value is
                    // null.
                    var motorModule1PulseFrequencyData = input.AxisValidationInput.InternalAxes
                        .FirstOrDefault(x => x.Key.Type == CombiSlotType.Spindle).Value;
                    var motorModule2PulseFrequencyData = input.AxisValidationInput.InternalAxes
                        .FirstOrDefault(x => x.Key.Type == CombiSlotType.Feed1).Value;
                    var motorModule3PulseFrequencyData = input.AxisValidationInput.InternalAxes
                        .FirstOrDefault(x => x.Key.Type == CombiSlotType.Feed2).Value;
                    var motorModule4PulseFrequencyData = input.AxisValidationInput.InternalAxes
                        .FirstOrDefault(x => x.Key.Type == CombiSlotType.Feed3).Value;

                    pulseFrequencyDataResult = new GetPulseFrequencyDataResult(
                        pulseFrequencyDataResult.MotorModule1PulseFrequencyData.UpdateSelectedPulseFrequency(motorModule1PulseFrequencyData),
                        pulseFrequencyDataResult.MotorModule2PulseFrequencyData.UpdateSelectedPulseFrequency(motorModule2PulseFrequencyData),
                        pulseFrequencyDataResult.MotorModule3PulseFrequencyData.UpdateSelectedPulseFrequency(motorModule3PulseFrequencyData),
                        pulseFrequencyDataResult.MotorModule4PulseFrequencyData.UpdateSelectedPulseFrequency(motorModule4PulseFrequencyData));
                }

                // Validates against the adjusted input when the base type changed, otherwise
                // against the original input.
                validationResult = _axisValidator.GetAxisValidationResult(
                    combiProductData,
                    axisValidationInput,
                    cancellationToken);

                // Wraps the plain base type with the frame size, the width, the combination data,
                // both expansion modules and the validation messages.
                baseTypeData = new CombiBaseTypeData(
                    baseTypeData,
                    combiProductData.GeneralData.FrameSize,
                    combiProductData.GeneralData.ProductDimensions.Width,
                    combiProductData.CombiCombinationsData,
                    expansion1MotorModuleData,
                    expansion2MotorModuleData,
                    validationResult.GetValidationResults());

                // Works out which axes are unassigned from the combi-assigned ids and the
                // DC-link-assigned ids for this combi product.
                unassignedAxes = _calculationHelper.GetUnassignedAxisIds(
                    input.CombiAssignedAxisIds,
                    input.DcLinkDataInput.AssignedAxisIds,
                    productData as CombiProductData);
            }

            return (unassignedAxes, pulseFrequencyDataResult, validationResult, baseTypeData);
        }

        /// <summary>
        /// Requires the input, a non-blank order number, line module data and DC-link input. Other
        /// members such as MotorModuleDataForLineModuleCombi are not checked here.
        /// </summary>
        private static bool CheckInputParameters(GetLineModuleDetailsInput input)
        {
            return input is not null
                   && !string.IsNullOrWhiteSpace(input.OrderNumber)
                   && input.LineModuleData is not null
                   && input.DcLinkDataInput is not null;
        }

        /// <summary>
        /// Fixed slot-to-module mapping: Spindle is module 1, Feed1 is module 2, Feed2 is module 3
        /// and Feed3 is module 4, matching the order in which the pulse input is built.
        /// </summary>
        private PulseFrequencyData GetPulseFrequencyData(GetPulseFrequencyDataResult pulseFrequencyDataResult, CombiSlotType slotType) =>
            slotType switch
            {
                CombiSlotType.Spindle => pulseFrequencyDataResult.MotorModule1PulseFrequencyData,
                CombiSlotType.Feed1 => pulseFrequencyDataResult.MotorModule2PulseFrequencyData,
                CombiSlotType.Feed2 => pulseFrequencyDataResult.MotorModule3PulseFrequencyData,
                CombiSlotType.Feed3 => pulseFrequencyDataResult.MotorModule4PulseFrequencyData,
                _ => null
            };

        /// <summary>
        /// Gives an all-null result when any of the first three module inputs is missing. The
        /// fourth is optional. Cancellation is checked once, before the database queries.
        /// </summary>
        private GetPulseFrequencyDataResult GetPulseFrequencyDataResult(GetPulseFrequencyDataInput input, CancellationToken cancelToken)
        {
            if (!CheckPulseFrequencyDataInput(input))
            {
                return new GetPulseFrequencyDataResult(null, null, null, null);
            }

            cancelToken.ThrowIfCancellationRequested();
            var motorModule1PulseFrequencyData = GetPulseFrequencyData(input.MotorModule1Data.OrderNumber, input.MotorModule1Data.SeriesId);
            var motorModule2PulseFrequencyData = GetPulseFrequencyData(input.MotorModule2Data.OrderNumber, input.MotorModule2Data.SeriesId);
            var motorModule3PulseFrequencyData = GetPulseFrequencyData(input.MotorModule3Data.OrderNumber, input.MotorModule3Data.SeriesId);
            var motorModule4PulseFrequencyData = input.MotorModule4Data is null
                ? null
                : GetPulseFrequencyData(input.MotorModule4Data.OrderNumber, input.MotorModule4Data.SeriesId);

            return new GetPulseFrequencyDataResult(motorModule1PulseFrequencyData,
                motorModule2PulseFrequencyData,
                motorModule3PulseFrequencyData,
                motorModule4PulseFrequencyData);
        }

        private static bool CheckPulseFrequencyDataInput(GetPulseFrequencyDataInput input)
        {
            return input.MotorModule1Data is not null
                   && input.MotorModule2Data is not null
                   && input.MotorModule3Data is not null;
        }

        /// <summary>
        /// Reads the possible pulse frequencies with an empty control-mode string. With more than
        /// one value, 0 and then null are put in front and the data is flagged for manual
        /// selection. For example, [4000, 8000] becomes [0, null, 4000, 8000], with 0 as the first
        /// entry and the flag true. A single [4000] stays as it is, with 4000 first and the flag
        /// false. An empty list gives null as the first entry.
        /// </summary>
        private PulseFrequencyData GetPulseFrequencyData(string orderNumber, int seriesId)
        {
            var pulseFrequencies = _dbAdapterForMotorModules
                .GetPossiblePulseFrequenciesByControlMode(orderNumber, string.Empty, seriesId, null, null)
                .Cast<int?>()
                .ToList();
            var containsManualSelect = pulseFrequencies.Count > 1;
            if (containsManualSelect)
            {
                // Add an empty entry as placeholder
                pulseFrequencies.Insert(0, null);
                // Inserting 0 after null puts 0 at index 0 and null at index 1; swapping the two
                // inserts would put null first.
                pulseFrequencies.Insert(0, 0);
            }

            var pulseFrequency = pulseFrequencies.FirstOrDefault();
            return new PulseFrequencyData(new List<int?>(pulseFrequencies), containsManualSelect, pulseFrequency);
        }
    }
}
