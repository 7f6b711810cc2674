/*
 * Gathers per-axis data for several consumers (motor modules, frequency converters, the control
 * unit, motors and the DC link). It looks an axis up in the read-only project by id and copies
 * values, mostly from its portfolio settings, into small data objects. Each public method stands
 * alone, and the injected references are only read, so the calls need no particular order. An
 * unknown axis is handled per method: four lookups return null, the altitude lookup returns 0, and
 * both DC-link lookups throw. Control-unit data takes one of two builders, chosen by the axis
 * drive type.
 */
using System;
using System.Collections.Generic;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.DomainServices;
using Shared.Axis.DomainServices.IAxisDomainServicesImplementation;
using Siemens.Sizer.Significance;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.DQ.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Shared.Axis.Infrastructure.Factories
{
    /// <summary>
    /// One instance serves all six factory interfaces, so any of them resolves to the same lookups
    /// over the same project.
    /// </summary>
    public class AxisDataFactory
        : IAxisDataForMMFactory, IAxisDataForConvertersFactory, IAxisDataForFCFactory,
        IAxisDataForCuFactory, IAxisDataForMotorFactory, IAxisDataForDcLinkFactory
    {
        /// <summary>
        /// Source of every axis lookup; it is only read, so no method here changes the project.
        /// </summary>
        private readonly IReadOnlyProject _readOnlyProject;
        /// <summary>
        /// Handed unchanged to each AxisDataForMotors built for motor data.
        /// </summary>
        private readonly IDBAdapterForPortfolioSelection _dbAdapterForPortfolio;

        /// <summary>
        /// Used only by the multi-axis control-unit builder, to give each result its own function
        /// module provider.
        /// </summary>
        private readonly IDBAdapterForMotorModules _dbAdapterForMotorModule;

        /// <summary>
        /// Supplies the converter data attached to DC-link dimensioning specs.
        /// </summary>
        private readonly IConverterForAxisFactory _converterForAxisFactory;

        public AxisDataFactory(
            IReadOnlyProject project, IDBAdapterForPortfolioSelection dbAdapterForPortfolio,
            IDBAdapterForMotorModules dBAdapterForMotorModules, IConverterForAxisFactory converterForAxisFactory)
        {
            _readOnlyProject = project;
            _dbAdapterForPortfolio = dbAdapterForPortfolio;
            _dbAdapterForMotorModule = dBAdapterForMotorModules;
            _converterForAxisFactory = converterForAxisFactory;
        }
        /// <summary>
        /// A null or empty id returns null before any project lookup, and an unknown id also
        /// returns null. The result wraps only the motor-module portfolio selection settings.
        /// </summary>
        public IAxisDataForMM GetAxisDataForMotorModules(string axisId)
        {
            if (string.IsNullOrEmpty(axisId))
            {
                return null;
            }
            IReadOnlyAxis axis = _readOnlyProject.GetAxis(axisId);

            if (axis is null)
                return null;


            MotorModulePortfolioSelectionSettings mmPortfolioSelectionSettings =
                axis.GetPortfolioSettings().GetMotorModulePortfolioSelectionSettings();

            return new AxisDataForMM(mmPortfolioSelectionSettings);
        }
        /// <summary>
        /// Returns null when the axis is not found. Otherwise it pairs the frequency-converter
        /// portfolio selection settings with the standard supply system, both read from the axis
        /// portfolio settings.
        /// </summary>
        public IAxisDataForFC GetAxisDataForFrequencyConverters(string axisId)
        {
            IReadOnlyAxis axis = _readOnlyProject.GetAxis(axisId);
            if (axis is null)
                return null;

            FreqConvPortfolioSelectionSettings freqConvPortfolioSelectionSettings =
                axis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();

            StandardSupplySystem standardSupplySystem = axis.GetPortfolioSettings().GetStandardSupplySystem();

            return new AxisDataForFC(freqConvPortfolioSelectionSettings, standardSupplySystem);
        }

        /// <summary>
        /// Returns null for an unknown axis; otherwise Create picks the single-axis or multi-axis
        /// shape.
        /// </summary>
        public AxisDataForCU GetAxisDataForControlUnit(string axisId)
        {
            IReadOnlyAxis axis = _readOnlyProject.GetAxis(axisId);
            if (axis is null)
                return null;

            return Create(axis);
        }

        /// <summary>
        /// Only AxisDriveType.SingleAxis gets the single-axis shape; every other drive type value
        /// falls through to the multi-axis builder.
        /// </summary>
        private AxisDataForCU Create(IReadOnlyAxis axis)
        {
            if (axis.GetPortfolioSettings().GetAxisDriveType() == AxisDriveType.SingleAxis)
            {
                return CreateSingleAxis(axis);
            }
            return CreateMultiAxis(axis);
        }

        /// <summary>
        /// A single-axis result has no motor module: HasMotorModule and IsDoubleMotorModule are
        /// false, and ConnectedAxisId and MotorModuleOrderNumber are empty. Fields set only by the
        /// multi-axis builder keep their defaults. The method is static because it needs no
        /// instance state.
        /// </summary>
        private static AxisDataForCU CreateSingleAxis(IReadOnlyAxis axis)
        {
            // True only when a motor exists and its selected base type order number is non-empty;
            // a missing motor yields null through ?. and so gives false.
            var hasMotor = !string.IsNullOrEmpty(axis.GetMotor()?.GetSelectedBaseTypeOrderNumber());
            // May be null, in which case HasCua falls back to false.
            IReadOnlyFrequencyConverter freqConv = axis.GetFrequencyConverter();

            return new AxisDataForCU
            {
                Id = axis.Id,
                Name = axis.Name,
                DriveType = AxisDriveType.SingleAxis,
                MotorSolution = axis.GetPortfolioSettings().GetMotorSolution(),
                SafetyFunctions = axis.GetPortfolioSettings().GetSafetyFunctions(),
                HasMotor = hasMotor,
                HasMotorModule = false,
                IsDoubleMotorModule = false,
                ConnectedAxisId = string.Empty,
                ControlMode = axis.GetSelectedControlMode(),
                SupportedControlModes = axis.GetSupportedControlModes(),
                ControlUnitId = axis.GetAssignedControlUnitId(),
                ControlModeControlUnitError = axis.GetControlModesValidationResult()?.ControlUnitNotCompatibleError ?? false,
                AxisType = axis.GetAxisType(),
                StandardSupplySystem = axis.GetPortfolioSettings().GetStandardSupplySystem(),
                HasCua = freqConv?.HasCuaConfigured() ?? false,
                SelectedPulseFrequency = axis.GetSelectedPulseFrequency(),
                PulseFrequencyError = axis.GetPulseFrequencyValidationResult() == ValidationResult.Error,
                IsGantry = axis.GetLoadDistributionSettings().IsGantry(),
                IsMainSub = axis.GetLoadDistributionSettings().IsMainSub(),
                MotorModuleOrderNumber = string.Empty
            };
        }

        /// <summary>
        /// Adds motor module, line module, DC link, combi slot and function module data to the
        /// common fields. HasCua is always false in this shape.
        /// </summary>
        private AxisDataForCU CreateMultiAxis(IReadOnlyAxis axis)
        {
            var hasMotor = !string.IsNullOrEmpty(axis.GetMotor()?.GetSelectedBaseTypeOrderNumber());
            string motorModuleOrderNumber = axis.GetMotorModule()?.GetSelectedBaseTypeOrderNumber();
            // The motor module counts as present only when its selected order number is non-empty,
            // not merely when the module object exists.
            var hasMotorModule = !string.IsNullOrEmpty(motorModuleOrderNumber);
            CombiSlotType? combiSlotType = axis.GetCombiSlotType();

            // These defaults stay when there is no motor module: not a double module, and an empty
            // connected axis id.
            bool isDoubleMm = false;
            string connectedAxisId = string.Empty;

            if (hasMotorModule)
            {
                // Both values are read only when a motor module is present. isDoubleMm is true
                // only for a Double module type, and the connected axis id comes from the project.
                isDoubleMm = axis.GetMotorModule()?.MotorModuleType == MotorModuleType.Double;
                connectedAxisId = _readOnlyProject.GetConnectedAxisId(axis);
            }

            // A new provider is built on each call, from the motor module database adapter and
            // this axis's combi motor module order number.
            IFunctionModuleProvider functionModuleProvider = new FunctionModuleProvider(_dbAdapterForMotorModule, axis.GetCombiMotorModuleOrderNumber());
            return new AxisDataForCU
            {
                Id = axis.Id,
                Name = axis.Name,
                DriveType = AxisDriveType.MultiAxis,
                MotorSolution = axis.GetPortfolioSettings().GetMotorSolution(),
                SafetyFunctions = axis.GetPortfolioSettings().GetSafetyFunctions(),
                HasMotor = hasMotor,
                HasMotorModule = hasMotorModule,
                IsDoubleMotorModule = isDoubleMm,
                ConnectedAxisId = connectedAxisId,
                ControlMode = axis.GetSelectedControlMode(),
                SupportedControlModes = axis.GetSupportedControlModes(),
                ControlUnitId = axis.GetAssignedControlUnitId(),
                ControlModeControlUnitError = axis.GetControlModesValidationResult()?.ControlUnitNotCompatibleError ?? false,
                AxisType = axis.GetAxisType(),
                StandardSupplySystem = axis.GetPortfolioSettings().GetStandardSupplySystem(),
                HasCua = false,
                AssignedLineModuleId = axis.GetAssignedLineModuleId(),
                CombiSlotType = combiSlotType,
                AssignedDcLinkId = axis.GetAssignedDcLinkId(),
                FunctionModuleProvider = functionModuleProvider,
                SelectedPulseFrequency = axis.GetSelectedPulseFrequency(),
                PulseFrequencyError = axis.GetPulseFrequencyValidationResult() == ValidationResult.Error,
                CombiMotorModuleOrderNumber = axis.GetCombiMotorModuleOrderNumber(),
                IsGantry = axis.GetLoadDistributionSettings().IsGantry(),
                IsMainSub = axis.GetLoadDistributionSettings().IsMainSub(),
                MotorModuleOrderNumber = motorModuleOrderNumber
            };
        }

        /// <summary>
        /// Returns null for an unknown axis. The result holds the portfolio database adapter plus
        /// the motor series ids chosen in portfolio selection.
        /// </summary>
        public IAxisDataForMotors GetAxisDataForMotor(string axisId)
        {
            IReadOnlyAxis axis = _readOnlyProject?.GetAxis(axisId);
            if (axis is null)
                return null;

            IReadOnlyList<int> selectedMotorSeriesFromPortfolioSelection = axis.GetPortfolioSettings().GetSelectedMotorSeriesFromPortfolioSelection();
            return new AxisDataForMotors(_dbAdapterForPortfolio, selectedMotorSeriesFromPortfolioSelection);
        }
        /// <summary>
        /// Unlike most lookups here, an unknown axis throws InvalidOperationException instead of
        /// returning null. The result carries only the axis id and name as a tuple.
        /// </summary>
        public AxisDataForDcLinkPower GetAxisDataForDcLink(string axisId)
        {
            IReadOnlyAxis axis = _readOnlyProject?.GetAxis(axisId);
            if (axis is null)
                throw new InvalidOperationException("axis");
            return new AxisDataForDcLinkPower { AxisData = new ValueTuple<string, string>(axis.Id, axis.Name) };
        }

        /// <summary>
        /// Returns 0 for an unknown axis, so 0 also stands for a missing axis. Otherwise it returns
        /// the frequency-converter installation altitude from the portfolio settings.
        /// </summary>
        public int GetInstallationAltitudeForCsm(string axisId)
        {
            IReadOnlyAxis axis = _readOnlyProject?.GetAxis(axisId);
            if (axis is null)
                return 0;

            return axis.GetPortfolioSettings().GetInstallationAltitude4FrequencyConverter();
        }

        /// <summary>
        /// Throws ArgumentException naming the id when the axis is missing. Every value is read
        /// from one portfolio settings object, and converter data for the same id comes from the
        /// converter factory.
        /// </summary>
        public IAxisDataForDcLinkDimSpec GetDataForDcLinkDimSpec(string axisId)
        {
            IReadOnlyAxis axis = _readOnlyProject.GetAxis(axisId) ?? throw new ArgumentException($"Could not find axis with id: {axisId}");
            IReadOnlyPortfolioSettings portfolioSettings = axis.GetPortfolioSettings();
            IConverterDataForAxis converterDataForAxis = _converterForAxisFactory.GetConverterDataForAxis(axisId);
            // Only the numeric Value of this quantity goes into the result.
            SZDouble supplyVoltage = portfolioSettings.GetStandardVoltageOfSupplySystem();

            var data = new AxisDataForDcLinkDimSpec
            {
                SupplySystem = portfolioSettings.GetStandardSupplySystem(),
                SupplySystemVoltage = supplyVoltage.Value,
                PermanentlyDivergentSupplyVoltage = portfolioSettings.GetPermanentlyDivergentSupplyVoltage().Value,
                ProductCertificates = portfolioSettings.GetProductCertificates(),
                ShortTermFluctuationEnabled = portfolioSettings.GetShortTermFluctuationsEnabled(),
                AmbientConditions = portfolioSettings.GetAmbientConditions4FrequencyConverter(),
                LineModuleType = portfolioSettings.GetPortfolioLineModule(),
                AlmRegulationMode = portfolioSettings.GetAlmRegulationMode(),
                FluctuationPercent = portfolioSettings.GetShortTermFluctationPercent(),
                DriveType = portfolioSettings.GetAxisDriveType(),
                ConverterDataForAxis = converterDataForAxis
            };

            return data;
        }
    }
}
