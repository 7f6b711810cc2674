/*
 * Runs when the "Reserve" option changes and refills the reserve option with its minimum value
 * whenever it has been left empty, so later calculations find a number.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core.TriggeredActions.Consumers;

[SuppressMessage("ReSharper", "MultipleOrderBySelector")]
internal class EnsureReserveOptionNotNull : TriggeredAction
{
    public EnsureReserveOptionNotNull(ServiceWrapper serviceWrapper) : base(serviceWrapper) { }

    public override IEnumerable<string> Triggers
    {
        get { yield return "Reserve"; }
    }

    public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalDouble reserveOption = StructureHelper.GetReserveOption(model);
        // Only a missing value is replaced; an existing value is kept as it is, even zero or one
        // below MinValue.
        if (!reserveOption.HasValue)
        {
            reserveOption.Value = reserveOption.MinValue;
        }
    }
}
