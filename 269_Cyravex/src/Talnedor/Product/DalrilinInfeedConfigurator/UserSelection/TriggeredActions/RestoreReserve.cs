/*
 * Recomputes the reserve option as the infeed system's slots left after connected load feeders and
 * extraneous slots are subtracted. Feeders count as connected when their assigned infeed system id
 * equals this system's id.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model;
using Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.Model.LoadFeeders;

namespace Cyravex.Talnedor.Product.DalrilinInfeedConfigurator.UserSelection.TriggeredActions;

internal class RestoreReserve : TriggeredActionBase
{
    private readonly ILoadFeederProvider _loadFeederProvider;
    private readonly IInfeedSystem _infeedSystem;

    protected override bool IsPrefered(string id) => false;

    public override IEnumerable<string> Triggers
    {
        get
        {
            yield return "DalrilinInfeedConfigurator";
        }
    }

    public RestoreReserve(ILoadFeederProvider loadFeederProvider,
        IInfeedSystem infeedSystem)
    {
        _loadFeederProvider = loadFeederProvider;
        _infeedSystem = infeedSystem;
    }

    public override void Execute(IGraph model,
        IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
    {
        UserSelectionConfiguratorOptionalInt reserveOption = model.GetReserveOption();
        if (reserveOption == null)
        {
            return;
        }

        int totalSlots = _infeedSystem.SlotCount;
        int feederSlots = ConnectedFeeders().Sum(lf => lf.SlotCount);
        // For example, 16 total slots, connected feeders of 3 and 4 slots and 2 extraneous slots
        // give a reserve of 7. No clamping is applied, so over-assignment yields a negative value.
        reserveOption.Value = totalSlots - feederSlots - _infeedSystem.ExtraneousSlots;
    }

    /// <summary>
    /// Queried from the provider again on every call, so the sum reflects the current assignments.
    /// </summary>
    private IEnumerable<ILoadFeeder> ConnectedFeeders() =>
        _loadFeederProvider.GetAllLoadFeeders().Where(lf => lf.AssignedToInfeedSystemId.Equals(_infeedSystem.Id));
}
