using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.PlugIn.GraphChangeSetHelper;
using System;
using System.Linq;

namespace Desktop.DCLink.Infrastructure.Rules.DcLink24V;

/// <summary>
/// This rule implements the showing of the message that the DCLink24V sbop has to be reset, if the user
/// made a change that needs the reset from the user. This means the rule can only be activated,
/// if the groupChangeset contains a change of group state, which has to be handled by this rule.
/// <para>Show the message as user friendly INFO and not as error, because it is also possible to
/// fix the problem with network and not only with SBOPs.</para>
/// </summary>
public sealed class ResetConfigurationNeeded : IGraphTriggeredRule
{
    /// <inheritdoc />
    public Guid RuleId { get; } = Guid.Parse("67B32FDB-3CCE-4F64-A733-664B43E6EFC5");

    public string Name => nameof(ResetConfigurationNeeded);

    /// <inheritdoc />
    public void Then(IStatusCalculationService statusCalculationService, IReadOnlyGraph graph, GraphChangeSet changeSet)
    {
        if (changeSet is null || graph is null || statusCalculationService is null)
        {
            return;
        }

        // Single throws if the change set holds no change to Is24VResetNecessary or holds more
        // than one; When only makes sure at least one exists.
        IReadOnlyGroup group = changeSet.GroupChanges
            .Single(x => x.PropertyName == "Is24VResetNecessary")
            .Group;

        //🔍 Check whether the reset is necessary
        if (group.RestoreBool("Is24VResetNecessary") == true)
        {
            statusCalculationService.UpdateResult(group.Id, RuleId, new TstCalculationResult("Sizer_ID_DcLink24V_ResetMessage_Title", "Sizer_ID_DcLink24V_ResetMessage", CalculationResultType.Warning));
        }
        else
        {
            // The Unknown result with empty texts replaces the reset message that an earlier run
            // stored under the same rule id.
            statusCalculationService.UpdateResult(group.Id, RuleId, new TstCalculationResult(string.Empty, string.Empty, CalculationResultType.Unknown));
        }
    }

    /// <inheritdoc />
    public bool When(GraphChangeSet? changeSet)
    {
        if (changeSet is null)
        {
            return false;
        }

        // No messages while a project loads, so a loaded project alone does not trigger them.
        if (changeSet.IsProjectLoading())
        {
            return false;
        }

        //🔍 This is a hardcoded universal triggering. This can be later extended when we have more Configuration errors in DCLinks
        return changeSet.GroupChanges.Any(x => x.PropertyName == "Is24VResetNecessary");
    }
}
