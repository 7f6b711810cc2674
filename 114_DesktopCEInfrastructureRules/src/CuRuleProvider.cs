/*
 * Supplies the control electronics rule set to the adapter rules engine, split into
 * storage-triggered validation rules, graph-triggered status rules and graph-manipulation rules.
 * The constructor only stores the injected services. Each property is an iterator that builds new
 * rule instances every time it is enumerated and hands the stored services to the few rules that
 * take them. One storage rule is included only while a feature toggle is on.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.CE.Infrastructure.Rules.ControlElectronicsGroup;
using Desktop.CE.Infrastructure.Rules.LineModule;
using Desktop.CE.Infrastructure.Rules.Validation;
using Shared.Axis.Infrastructure.Factories;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.DomainModel.Commons;

namespace Desktop.CE.Infrastructure.Rules
{
    public class CuRuleProvider : IAdapterRuleProvider
    {
        private readonly IProject _project;
        private readonly IAxisDataForCuFactory _axisDataForCuFactory;
        private readonly IFunctionModuleContainerFactory _functionModuleContainerFactory;
        /// <summary>
        /// Used only by HighPerformanceAxisPerCUErrorRule.
        /// </summary>
        private readonly ISizerGlobalization _globalization;
        /// <summary>
        /// Passed only to MotorModuleAssignmentRule.
        /// </summary>
        private readonly IConverterForControlUnitFactory _converterForControlUnitFactory;
        /// <summary>
        /// Read inside the StorageTriggeredRules iterator, so the toggle value at the time of
        /// enumeration decides whether the extra rule appears, not the value at construction.
        /// </summary>
        private readonly IFeatureToggleState _featureToggleState;

        public CuRuleProvider(IProject project, IAxisDataForCuFactory axisDataForCuFactory,
            IFunctionModuleContainerFactory functionModuleContainerFactory, ISizerGlobalization globalization,
            IConverterForControlUnitFactory converterForControlUnitFactory, IFeatureToggleState featureToggleState)
        {
            _project = project;
            _axisDataForCuFactory = axisDataForCuFactory;
            _functionModuleContainerFactory = functionModuleContainerFactory;
            _globalization = globalization;
            _converterForControlUnitFactory = converterForControlUnitFactory;
            _featureToggleState = featureToggleState;
        }

        /// <summary>
        /// Thirty rules are yielded unconditionally, in this order, and all but
        /// HighPerformanceAxisPerCUErrorRule are created without arguments. Because this is a yield
        /// iterator, enumerating the property twice produces two separate sets of rule objects.
        /// </summary>
        public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
        {
            get
            {
                yield return new ControlModeErrorRule();
                yield return new MaxLineModuleCountExceededErrorRule();
                yield return new MixedModeWithServoAndVectorErrorRule();
                yield return new MixedModeWithUfXxlowErrorRule();
                yield return new UtilizationTooHighRule();
                yield return new NoSufficientExtendedSafetyLicenceErrorRule();
                yield return new NoSufficientAdvancedSafetyLicenceErrorRule();
                yield return new MoreThanSufficientSafetyLicenceWarningRule();
                yield return new DmmPerformanceCombinationErrorRule();
                yield return new NotDriveCliqCompatibleLineModuleErrorRule();
                yield return new InvalidTerminalModuleErrorRule();
                yield return new MaxEncoderCountErrorRule();
                yield return new ControlUnitConfigurationEngineStatusRule();
                yield return new CurrentControllerCycleClockErrorRule();
                yield return new OutputFrequencyAtMaxSpeedErrorRule();
                yield return new SingleAxisWithoutCUARule();
                yield return new OutOfScopeErrorRule();
                yield return new CombiNotSupportedErrorRule();
                yield return new CombiSeparatedErrorRule();
                yield return new CombiPerformanceErrorRule();
                yield return new MaxCombiParticipantsExceededErrorRule();
                yield return new Unsupported828dCombiTerminalModuleErrorRule();
                yield return new Combi828DMomoSeparationRule();
                yield return new HighPerformanceAxisPerCUErrorRule(_globalization);
                yield return new CombiExpansionPulseFrequencyLimitErrorRule();
                yield return new Combi828DMaxDQHubCountRule();
                yield return new CombiMixedOtherAxesWith828DRule();
                yield return new ParallelLineModuleSinumerikSupportRule();
                yield return new CoupledDrivesCountLimitWarningRule();
                yield return new GantryUnsupportedAxisTypeErrorRule();
                
                // With EnableCU3203 off, the sequence ends after
                // GantryUnsupportedAxisTypeErrorRule. With it on, IncompatibleConverterErrorRule
                // is appended as the thirty-first rule.
                if (_featureToggleState.EnableCU3203)
                {
                    yield return new IncompatibleConverterErrorRule();
                }
            }
        }

        /// <summary>
        /// Two graph-triggered rules, both parameterless. GeneralControlElectronicsAssignmentRule
        /// reports a warning on control units left with neither an axis nor a line module
        /// connection.
        /// </summary>
        public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
        {
            get
            {
                yield return new GeneralControlElectronicsAssignmentRule();
                yield return new MotorModuleHandlingFromCURule();
            }
        }

        /// <summary>
        /// Six manipulation rules share the project and factory instances held by this provider.
        /// MotorModuleAssignmentRule and CombiAssignmentRule both receive the project and the
        /// axis-data and function-module factories. RemoveAxisFromNetworkWhenCuDeletedRule receives
        /// only the project.
        /// </summary>
        public IEnumerable<IGraphManipulationRule> GraphManipulationRules
        {
            get
            {
                yield return new MotorModuleAssignmentRule(_project, _axisDataForCuFactory, _functionModuleContainerFactory, _converterForControlUnitFactory);
                yield return new CombiAssignmentRule(_project, _axisDataForCuFactory, _functionModuleContainerFactory);
                yield return new RemoveDeletedLineModuleBaseTypeFromSelectionListRule();
                yield return new RemoveCPUNetworkRule();
                yield return new RemoveAxisFromNetworkWhenCuDeletedRule(_project);
                yield return new RenameCe24VDevice();
            }
        }
    }
}
