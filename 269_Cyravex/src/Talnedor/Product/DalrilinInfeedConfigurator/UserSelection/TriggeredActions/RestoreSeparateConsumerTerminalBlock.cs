/*
 * Writes the infeed system's separate consumer terminal block flag back into the matching
 * user-selection option. This is the reverse of the step in AccessorySelectionExecutor that
 * applies the selection. When the graph has no such option, nothing changes.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.TriggeredActions;

internal class RestoreSeparateConsumerTerminalBlock : TriggeredActionBase
{
    private readonly IInfeedSystem _infeedSystem;

    public RestoreSeparateConsumerTerminalBlock(IInfeedSystem infeedSystem)
    {
        _infeedSystem = infeedSystem;
    }

    protected override bool IsPrefered(string id) => false;

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "DalrilinInfeedConfigurator";
        }
    }

    public override void Execute(IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalBool option = model.GetSeparateConsumersSelectedOption();
        if (option == null)
        {
            return;
        }

        // Overwrites whatever the user had chosen with the system's current state, so the
        // displayed choice matches the system.
        option.Value = _infeedSystem.HasSeparateConsumerTerminalBlock;
    }
}
