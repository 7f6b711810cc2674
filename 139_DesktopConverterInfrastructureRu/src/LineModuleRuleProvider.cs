using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.Infrastructure.Rules.LineModule;
using Desktop.Converter.Infrastructure.Rules.LineModule.Combi;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Rules
{
    /// <summary>
    /// Represents a linemodule rule provider. Is used to add linemodule-relevant rules the corresponding rulese engine.
    /// </summary>
    public class LineModuleRuleProvider : IAdapterRuleProvider
    {
        private readonly ISizerGlobalization _globalization;
        private readonly IReadOnlyProject _project;
        private readonly INameService _nameService;

        /// <summary>
        /// Constructor basically sets the required sizer globalization.
        /// </summary>
        /// <param name="globalization">The sizer globalization might be needed by the provided rules.</param>
        /// <param name="project">The axisproject to fetch the axisgroup from. This can be used to calculate hypothetically selected axes.</param>
        /// <param name="nameService">The name service used by the graph manipulation rules.</param>
        public LineModuleRuleProvider(ISizerGlobalization globalization, IReadOnlyProject project, INameService nameService)
        {
            _globalization = globalization;
            _project = project;
            _nameService = nameService;
        }

        /// <summary>
        /// Adds a new rule to the <see cref="IAdapterRuleProvider.StorageTriggeredRules"/> set.
        /// </summary>
        public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
        {
            get
            {
                // Rules are yielded lazily in this order, so any engine that runs them in sequence
                // sees status rules before the combination and axis checks.
                yield return new LineModuleStatusValidationRule(_globalization);
                yield return new LineModuleConfigEngineStatusRule();

                // The combination and axis rules get the project so they can read the axis group,
                // for example to work out axes that would be selected.
                yield return new CombiAssignmentRule(_globalization, _project);
                yield return new CombiDmmRule(_globalization);

                yield return new ExtensionAxisCableNecessaryRule(_globalization);
                yield return new InternalInterfaceControlledMotorBrakesRule(_globalization);
                yield return new DcLinkCurrentForExpansionAxesRule(_globalization);
                yield return new AxisValidationMaxSpeedErrorRule(_globalization, _project);
                yield return new AxisValidationMotorModuleStatusRule(_globalization, _project);
                yield return new AxisValidationPulseFrequencyLimitRule(_globalization, _project);
                yield return new AxisValidationMotorConverterCombinationRule(_globalization, _project);
                yield return new AxisValidationRatedCurrentForExpansionRule(_globalization, _project);
                yield return new AxisValidationTypeOfConstructionForExpansionRule(_globalization, _project);

                // This is the only storage rule here that needs neither globalization nor the
                // project.
                yield return new LineModuleParallelConnectionErrorRule();
            }
        }

        /// <summary>
        /// Adds a new rule to the <see cref="IAdapterRuleProvider.GraphTriggeredRules"/> set.
        /// </summary>
        public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
        {
            get
            {
                // Graph-triggered rules react to changes in the graph structure, not to stored
                // calculation results.
                yield return new EmptyLineModuleWarningRule();
                yield return new LineModuleParallelInfoRule();
            }
        }

        /// <summary>
        /// Adds a new rule to the <see cref="IAdapterRuleProvider.GraphManipulationRules"/> set.
        /// </summary>
        public IEnumerable<IGraphManipulationRule> GraphManipulationRules
        {
            get
            {
                // The name service passed to the constructor is used only by the manipulation
                // rules; the last rule here does not take it.
                yield return new RemoveAxisConnectionRule(_nameService);
                yield return new CombiDeviceDeletedRule(_nameService);
                yield return new LineModuleParallelDeviceNameSetterRule();
            }
        }
    }
}
