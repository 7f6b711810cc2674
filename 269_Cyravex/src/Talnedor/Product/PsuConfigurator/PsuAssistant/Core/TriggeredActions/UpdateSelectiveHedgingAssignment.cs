using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions;

/// <summary>
/// Clears the selective hedging assignment of a consumer, after its assignment to a psu is removed.
/// </summary>
internal class UpdateSelectiveHedgingAssignment : TriggeredAction
{
    public UpdateSelectiveHedgingAssignment(ServiceWrapper serviceWrapper)
        : base(serviceWrapper)
    {
    }

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "Consumer.AssignToPsu";
        }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        var consumers = StructureHelper.GetAllConsumers(model).ToList();
        foreach (var opt in changedOptions)
        {
            // Only an explicit false counts; clearing the bool or setting it to true leaves the
            // hedging assignment alone.
            if (opt is UserSelectionConfiguratorOptionalBool boolOptional &&
                boolOptional.HasValue &&
                boolOptional.Value == false)
            {
                // The consumer is found by tree-id prefix, so the first consumer whose id starts
                // the option's id wins.
                var consumer = consumers.FirstOrDefault(x => opt.TreeId.StartsWith(x.TreeId));
                if (consumer != null)
                {
                    // When assignment to psu is removed (false) the psu reference must be deleted as well.
                    var opt2psu = StructureHelper.GetSelectiveHedgingAssignmentOption(model, consumer);
                    // The hedging option is assumed to exist for every matched consumer; a null
                    // here throws.
                    opt2psu.ClearValue();
                }
            }
        }
    }
}
