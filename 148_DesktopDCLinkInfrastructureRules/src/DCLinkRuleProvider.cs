/*
 * Supplies the DC link rule set to the adapter rules engine in three groups: storage-triggered
 * rules, graph-triggered rules and graph-manipulation rules. Each property is an iterator, so
 * every enumeration builds new rule instances in the listed order rather than handing back earlier
 * ones. The single injected dependency, the arrangement adapter, is kept for the lifetime of the
 * provider and passed to the two manipulation rules that take it. All other rules are created
 * without arguments.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.PlugIn.Types;
using Desktop.DCLink.Infrastructure.Rules.Arrangement;
using Desktop.DCLink.Infrastructure.Rules.DcLink24V;
using Desktop.DCLink.Infrastructure.Rules.DcLinkCapacitance;

namespace Desktop.DCLink.Infrastructure.Rules
{
    public class DCLinkRuleProvider : IAdapterRuleProvider
    {
        /// <summary>
        /// Stored exactly as given, with no null check here. The same instance goes to every
        /// DCLinkArrangementOrderRule and DCLinkDmmAssignmentRule this provider creates.
        /// </summary>
        private readonly IDcLinkArrangementAdapter _dcLinkArrangementAdapter;

        public DCLinkRuleProvider(IDcLinkArrangementAdapter dcLinkArrangementAdapter)
        {
            _dcLinkArrangementAdapter = dcLinkArrangementAdapter;
        }

        /// <summary>
        /// Yielded lazily, so nothing is constructed until a caller enumerates. Enumerating twice
        /// yields two separate sets of rule objects, and instance state held by one set is not seen
        /// by the other.
        /// </summary>
        public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
        {
            get
            {
                yield return new DCLinkArrangementValidationRule();
                yield return new DCLinkProductValidationRule();
                yield return new DCLinkBrakingResistorValidationRule();
                yield return new DCLinkBrakingModuleValidationRule();
                yield return new DCLinkBrakingResistorMissingValidationRule();
                yield return new DCLinkPowerCalculationValidationRule();
                yield return new HintAboutBrakingResistorSuitabilityValidationRule();
                yield return new DCLinkPowerSuitabilityValidationRule();
                yield return new ClearancePositionRule();
                yield return new InvalidInstallationRule();
                yield return new BrakingModuleIncompatibleDevicesRule();
                yield return new DCLinkOrderedBridgesPackCountRule();
                yield return new DcLink24VCurrentLimitExceeded();
                yield return new RequiredTerminalAdapters();
                yield return new DevicesWithout24VConnector();
                yield return new TwoTerminalAdaptersInOneConsumerGroup();
                yield return new InsufficientDcLinkCapacitanceErrorRule();
                yield return new IncompatibleMotorModuleErrorRule();
                yield return new IncompatibleLineModuleErrorRule();
                yield return new ExcessCapacitorModulesErrorRule();
            }
        }

        /// <summary>
        /// These three graph-triggered rules are created afresh on each enumeration, in the same
        /// way as the storage-triggered set.
        /// </summary>
        public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
        {
            get
            {
                yield return new EmptyDCLinkAssignmentWarningRule();
                yield return new DCLinkAdditionalPowerRule();
                yield return new ResetConfigurationNeeded();
            }
        }

        /// <summary>
        /// A caller enumerating this sequence receives the rules in the order they are yielded
        /// here. The two rules built from the arrangement adapter share one adapter instance.
        /// </summary>
        public IEnumerable<IGraphManipulationRule> GraphManipulationRules
        {
            get
            {
                yield return new RemoveLineModuleWhenAxisDeletedRule();
                yield return new DCLinkArrangementOrderRule(_dcLinkArrangementAdapter);
                yield return new RemoveArrangementArticlesIfNoAxisAttachedRule();
                yield return new DCLinkDmmAssignmentRule(_dcLinkArrangementAdapter);
                yield return new RemoveLineModuleIfAxisDriveTypeChangedRule();
                yield return new UpdateTypeOfConstructionOnMotorModuleDeletionRule();
                yield return new RemoveTerminalAdaptersOnLineModuleDeletion();
                yield return new RemoveTerminalAdaptersOnAxisAndMomoDeletion();
                yield return new SwitchBrakingModuleSetTerminalAdapter();
                yield return new OnBrakingModuleRemoved();
                yield return new RenameDcLink24VDevice();
                yield return new ConnectCreatedBrakingModuleToCombi();
                yield return new CsmGroupDeletionRule();
                yield return new DeleteDcLinkWhenDcLink24VDeletedRule();
                yield return new RemoveArticleContainersWhenLineModuleIsDeleted();
            }
        }
    }
}
