/*
 * Sets the can-create-contactor-bases flag when at least one load feeder marked as assigned in the
 * graph is also marked usable with a contactor base; otherwise it is false, including when there
 * are no feeders. It reads only graph options, namely the assigned and contactor base options that
 * RestoreLoadFeeders writes.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.TriggeredActions;

internal class SetCanCreateContactorBases : TriggeredActionBase
{
    protected override bool IsPrefered(string id) => false;

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "LoadFeeder.IsAssigned";
            yield return "LoadFeeder.UsableWithContactorBase";
        }
    }

    public override void Execute(IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalBool option = model.GetCanCreateContactorBasesOption();
        if (option == null)
        {
            return;
        }

        var loadFeeders = model.GetLoadFeeders();
        var assignedToInfeedSystem =
            loadFeeders.Where(lf => model.GetLoadFeederAssignedOption(lf).Value);

        // Any stops at the first match; with no assigned feeders the result is false.
        bool canUse =
            assignedToInfeedSystem.Any(f =>
                                           model.GetLoadFeederUsableWithContactorBaseOption(f).Value);
        option.Value = canUse;
    }
}
