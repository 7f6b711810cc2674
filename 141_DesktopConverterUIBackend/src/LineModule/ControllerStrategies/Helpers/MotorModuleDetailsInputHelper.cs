/*
 * Builds the calculation inputs for the motor module slots of a combi line module from the
 * project's axis data. Internal-axis slots get a CombiMotorModuleDetailsInput built from the
 * axis's motor data and load group. Expansion-axis slots get a MotorModuleCalculationsInput, built
 * from the axis's original motor module info when its motor module is internal, or from the axis's
 * current converter otherwise. Each path asks the injected factories for its per-axis data by axis
 * id. The helper keeps no state beyond those services, so its methods can be called in any order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.LineModule.Combi;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Internal;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.UI.Backend.LineModule.ControllerStrategies.Helpers
{
    public class MotorModuleDetailsInputHelper
    {
        /// <summary>
        /// Source of the axes; every public entry point resolves its axis from the slot's AxisId
        /// through this project.
        /// </summary>
        private readonly IReadOnlyProject _project;
        private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioningFactory;
        private readonly IMotorModuleDataForCombiFactory _motorModuleDataForCombiFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory;
        private readonly ICpuPulseFrequencyLimitForConverterFactory _cpuPulseFrequencyLimitForConverterFactory;
        private readonly ISizerGlobalization _globalization;

        public MotorModuleDetailsInputHelper(
            IReadOnlyProject project,
            IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioningFactory,
            IMotorModuleDataForCombiFactory motorModuleDataForCombiFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
            ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory,
            ISizerGlobalization globalization)
        {
            _project = project;
            _motorData4ConverterDimensioningFactory = motorData4ConverterDimensioningFactory;
            _motorModuleDataForCombiFactory = motorModuleDataForCombiFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
            _cpuPulseFrequencyLimitForConverterFactory = cpuPulseFrequencyLimitForConverterFactory;
            _globalization = globalization;
        }

        /// <summary>
        /// The load group decides whether dimensioning treats the axis as a mechanical system. The
        /// low-output-frequency flag and the pulse frequency pass straight through from the caller
        /// rather than being read from the axis.
        /// </summary>
        internal CombiMotorModuleDetailsInput GetMotorModuleDetailsInputForInternalAxis(
            CombiSlotId combiSlotId,
            bool lowOutputFrequencyChecked,
            int? selectedPulseFrequency,
            MotorModulePortfolioSelectionSettings portfolioSelectionSettings,
            bool considerOptions)
        {
            var axis = _project.GetAxis(combiSlotId.AxisId);
            var motorData4ConverterDimensioning = _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(axis.Id);
            var loadGroup = axis.GetLoadAdapter().GetLoadGroup();
            // A missing load group counts as "not a spindle with load points", so the null case
            // falls through to false.
            bool isSpindleWithLoadpoints = loadGroup?.HasSpindleWithLoadPointsLoadType() ?? false;
            // A load-cycle or mechanical-system load type makes this true unless a
            // spindle-with-load-points type is also present. For example, a group with a
            // mechanical-system type and a spindle-with-load-points type gives (true || true) &&
            // !true = false.
            bool isMechanicalSystem = ((loadGroup?.HasLoadCycleLoadType() ?? false) ||
                                      (loadGroup?.HasMechanicalSystemLoadType() ?? false)) &&
                                      !isSpindleWithLoadpoints;
            // The middle flag is fixed to false on this path; the other two come from the caller's
            // checkbox and the load-group test above.
            DimensioningSpecifications dimensioningSpecifications = new(
                lowOutputFrequencyChecked, false, isMechanicalSystem);
            ConverterSettings? converterSettings = null;
            // Without options no converter settings are produced, so the selected pulse frequency
            // is ignored; a null pulse frequency is passed on unchanged when options are on.
            if (considerOptions)
            {
                converterSettings = new ConverterSettings(
                    ControlMode.Vector, selectedPulseFrequency);
            }

            // The second and last arguments are always null for internal axes, so consumers must
            // cope with those slots being empty.
            return new CombiMotorModuleDetailsInput(
                motorData4ConverterDimensioning,
                null,
                dimensioningSpecifications,
                converterSettings,
                portfolioSelectionSettings,
                considerOptions,
                null);
        }

        /// <summary>
        /// Dispatches on whether the axis's motor module is internal. A null result can only come
        /// from the original-info path when that info is absent.
        /// </summary>
        internal MotorModuleCalculationsInput? GetMotorModuleDetailsInputForExpansionAxis(
            CombiSlotId combiSlotId,
            MotorModulePortfolioSelectionSettings portfolioSelectionSettings,
            bool considerOptions)
        {
            var axis = _project.GetAxis(combiSlotId.AxisId);

            if (axis.IsMotorModuleInternal())
            {
                return GetOriginalMotorModuleDetailsInputForExpansionAxis(
                    axis,
                    portfolioSelectionSettings,
                    considerOptions);
            }
            return GetMotorModuleDetailsInputForExpansionAxis(
                    axis,
                    portfolioSelectionSettings,
                    considerOptions);
        }

        /// <summary>
        /// Sizes an expansion axis from the motor module info it originally had rather than from
        /// its current converter selection. The order numbers from that info drive both the motor
        /// module data and the option builder.
        /// </summary>
        private MotorModuleCalculationsInput? GetOriginalMotorModuleDetailsInputForExpansionAxis(
            IReadOnlyAxis axis,
            MotorModulePortfolioSelectionSettings portfolioSelectionSettings,
            bool considerOptions)
        {
            MotorModuleInfo? motorModuleInfo = axis.GetOriginalMotorModuleInfo();

            // Without original info there is nothing to size, so the caller receives null instead
            // of a partially filled input.
            if (motorModuleInfo is null)
            {
                return null;
            }

            IMotorData4ConverterDimensioning motorData4ConverterDimensioning =
                _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(axis.Id);

            // This overload is keyed by the original order number, series and order numbers,
            // whereas the non-internal path asks only by axis id and portfolio settings.
            IMotorModuleData motorModuleData = _motorModuleDataForCombiFactory.GetMotorModuleData(
                axis.Id,
                motorModuleInfo.OrderNumber,
                motorModuleInfo.SeriesId,
                motorModuleInfo.OrderNumbers,
                portfolioSelectionSettings);

            ConverterSettings? converterSettings = null;
            IConfigInputBuilder? configInputBuilder = null;
            // The config input builder and converter settings exist only when options are
            // considered; otherwise both stay null in the result.
            if (considerOptions)
            {
                configInputBuilder = _configInputBuilderFactory.GetMotorModuleInputBuilder(
                    axis.Id,
                    motorModuleInfo.OrderNumbers,
                    null,
                    _globalization.GetCurrentCulture());
                // The pulse frequency is fixed to 0 here, whereas the other expansion path uses
                // the axis's selected pulse frequency.
                converterSettings = new ConverterSettings(ControlMode.Vector, 0);
            }

            DimensioningSpecifications dimensioningSpecifications =
                _dimensioningSpecificationsFactory.GetDimensioningSpecifications(
                    axis.Id);

            ICpuPulseFrequencyLimitForConverter cpuPulseFrequencyLimitForConverter =
                _cpuPulseFrequencyLimitForConverterFactory
                    .GetCpuPulseFrequencyLimitForConverter(axis.Id);

            (IOrderNumbers Master, IOrderNumbers Slave) orderNumbersGantry = default;
            // The tuple holds this axis's converter order numbers first and the partner axis's
            // second. Either element is null when that axis or its converter is missing, and the
            // whole tuple stays default (both null) when the axis is not a gantry.
            if (axis.GetLoadDistributionSettings().IsGantry())
            {
                var otherGantryAxis = axis.GetOtherGantryAxis();
                orderNumbersGantry = (axis.GetConverter()?.GetOrderNumbersForConfiguration(), otherGantryAxis?.GetConverter()
                    ?.GetOrderNumbersForConfiguration());
            }

            (IOrderNumbers Master, IOrderNumbers Slave) orderNumbersMainsub = default;
            // This check is independent of the gantry check, so both tuples can be filled if the
            // settings report both distributions.
            if (axis.GetLoadDistributionSettings().IsMainSub())
            {
                var otherMainSubAxis = axis.GetOtherMainSubAxis();
                orderNumbersMainsub = (axis.GetConverter()?.GetOrderNumbersForConfiguration(), otherMainSubAxis?.GetConverter()
                    ?.GetOrderNumbersForConfiguration());
            }

            // The order number comes from the original info, and no simple load currents are
            // passed on this path.
            return new MotorModuleCalculationsInput(
                motorModuleInfo.OrderNumber,
                motorModuleData,
                motorData4ConverterDimensioning,
                configInputBuilder,
                dimensioningSpecifications,
                converterSettings,
                portfolioSelectionSettings,
                string.Empty,
                null,
                considerOptions,
                cpuPulseFrequencyLimitForConverter,
                orderNumbersGantry,
                orderNumbersMainsub);
        }

        /// <summary>
        /// Sizes an expansion axis from its current state: the converter attached to the axis, its
        /// selected pulse frequency and, when no motor is chosen, the required currents entered on
        /// the motor module.
        /// </summary>
        private MotorModuleCalculationsInput? GetMotorModuleDetailsInputForExpansionAxis(
            IReadOnlyAxis axis,
            MotorModulePortfolioSelectionSettings portfolioSelectionSettings,
            bool considerOptions)
        {
            IMotorData4ConverterDimensioning motorData4ConverterDimensioning =
                _motorData4ConverterDimensioningFactory.GetMotorData4ConverterDimensioning(
                    axis.Id);
            IMotorModuleData motorModuleData =
                _motorModuleDataForCombiFactory.GetMotorModuleData(
                    axis.Id,
                    portfolioSelectionSettings);
            IConfigInputBuilder? configInputBuilder = null;
            IReadOnlyConverter? converter = axis.GetConverter();
            // A builder is created only when the axis has a converter and options are considered.
            // Either condition failing leaves it null.
            if (converter is not null && considerOptions)
            {
                configInputBuilder =
                    _configInputBuilderFactory.GetMotorModuleInputBuilder(
                        axis.Id,
                        null,
                        _globalization.GetCurrentCulture());
            }

            DimensioningSpecifications dimensioningSpecifications =
                _dimensioningSpecificationsFactory.GetDimensioningSpecifications(
                    axis.Id);

            ConverterSettings? converterSettings = null;
            if (considerOptions)
            {
                // The axis's own selected pulse frequency is used, which may be null.
                int? selectedPulseFrequency = axis.GetSelectedPulseFrequency();
                converterSettings = new ConverterSettings(
                    ControlMode.Vector, selectedPulseFrequency);
            }

            SimpleLoadCurrents? simpleLoadCurrents = null;
            // Without a selected motor, the load is described by required currents instead. The
            // object is still created when the converter is not a motor module or has no settings,
            // with both currents null in that case.
            if (!axis.IsMotorSelected())
            {
                IReadOnlyConverterSimpleLoadSettings? simpleLoadSettings =
                    (converter as IReadOnlyMotorModule)?.GetDefineSimpleLoadSettings();
                simpleLoadCurrents = new SimpleLoadCurrents
                {
                    RequiredRmsCurrent = simpleLoadSettings?.GetRequiredRMSCurrent()
                        ?.Value,
                    RequiredMaxCurrent = simpleLoadSettings?.GetRequiredMaxCurrent()
                        ?.Value
                };
            }

            var cpuPulseFrequencyLimitForConverter =
                _cpuPulseFrequencyLimitForConverterFactory
                    .GetCpuPulseFrequencyLimitForConverter(axis.Id);

            (IOrderNumbers Master, IOrderNumbers Slave) orderNumbersGantry = default;

            if (axis.GetLoadDistributionSettings().IsGantry())
            {
                var otherGantryAxis = axis.GetOtherGantryAxis();
                // The converter fetched once above supplies this axis's order numbers; the
                // partner's are read from its own converter.
                orderNumbersGantry = (converter?.GetOrderNumbersForConfiguration(), otherGantryAxis?.GetConverter()?.GetOrderNumbersForConfiguration());
            }

            (IOrderNumbers Master, IOrderNumbers Slave) orderNumbersMainsub = default;

            if (axis.GetLoadDistributionSettings().IsMainSub())
            {
                var otherMainSubAxis = axis.GetOtherMainSubAxis();
                orderNumbersMainsub = (converter?.GetOrderNumbersForConfiguration(), otherMainSubAxis?.GetConverter()?.GetOrderNumbersForConfiguration());
            }

            // The order number is the selected base type of the axis's motor module, or null when
            // the axis has no motor module.
            return new MotorModuleCalculationsInput(
                axis.GetMotorModule()?.GetSelectedBaseTypeOrderNumber(),
                motorModuleData,
                motorData4ConverterDimensioning,
                configInputBuilder,
                dimensioningSpecifications,
                converterSettings,
                portfolioSelectionSettings,
                string.Empty,
                simpleLoadCurrents,
                considerOptions,
                cpuPulseFrequencyLimitForConverter,
                orderNumbersGantry,
                orderNumbersMainsub);
        }
    }
}
