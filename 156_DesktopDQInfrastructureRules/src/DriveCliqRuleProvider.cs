/*
 * Supplies this adapter's rule set: a fixed sequence of storage-triggered validation rules, no
 * graph-triggered rules, and one graph manipulation rule that prunes outdated external DQ
 * articles. Each property is an iterator, so every enumeration builds fresh rule instances rather
 * than reusing cached ones. The globalization service given to the constructor is kept only to
 * pass on to the manual rerouting rule.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DQ.Infrastructure.Rules.Connection;
using Desktop.DQ.Infrastructure.Rules.Topology;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DQ.Infrastructure.Rules;

public sealed class DriveCliqRuleProvider : IAdapterRuleProvider
{
    public DriveCliqRuleProvider(ISizerGlobalization globalization)
    {
        _globalization = globalization;
    }

    private readonly ISizerGlobalization _globalization;
    
    /// <summary>
    /// Yields 24 new rule instances in a fixed order each time it is enumerated. A consumer that
    /// enumerates twice gets two distinct sets of objects.
    /// </summary>
    public IEnumerable<IStorageTriggeredRule> StorageTriggeredRules
    {
        get
        {
            yield return new CycleInTopologyValidationRule();
            yield return new HasIslandInTopologyErrorRule();
            yield return new HasInvalidTM54FCombinationErrorRule();
            yield return new MaxDriveObjectsCountRule();
            yield return new MaxDriveObjectsCountPerLineRule();
            yield return new MaxExtendedOrAdvancedSafetyCountExceededErrorRule();
            yield return new MaxHubCountRule();
            yield return new SocketTypeMismatchRule();
            yield return new UnterminatedConnectionRule();
            yield return new ServoHighMixedWithOther();
            yield return new Max4ExtendedOrAdvancedOnOneLine();
            yield return new UnusedDevicesWarningRule();
            yield return new HasConnectionWithoutCableRule();
            yield return new HasWrongVsmTargetRule();
            yield return new MaxHighPerformanceTMCountPerLineExceeded();
            yield return new ConnectionWithShortCableRule();
            yield return new LongEffectiveLengthRule();
            yield return new HasWrongChassisLmTargetRule();
            yield return new HasConflictWithPredefinedRule();
            yield return new IncompatibleSamplingTimesRule();
            yield return new MaxAxisCountPerLineExceededWithCuaFirstRule();
            yield return new MaxAxisCountPerLineExceededWithNotCuaFirstRule();
            // This is the only rule that needs the globalization service, because its description
            // is composed from translated texts when it is read.
            yield return new ManualReroutingNotSupportedRule(_globalization);
            yield return new ParallelLineModuleWiringErrorRule();
        }
    }

    public IEnumerable<IGraphTriggeredRule> GraphTriggeredRules
    {
        get
        {
            // Yield break makes this an empty sequence, not null, so callers can enumerate it
            // without a null check.
            yield break;
        }
    }

    public IEnumerable<IGraphManipulationRule> GraphManipulationRules
    {
        get
        {
            // This is the only manipulation rule, so it is the only one here that can change the
            // graph rather than flag it.
            yield return new RemoveOutdatedExternalDQArticles();
        }
    }
}
