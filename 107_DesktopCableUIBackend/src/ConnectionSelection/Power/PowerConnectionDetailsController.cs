/*
 * Groups a length-check controller and a current-check controller for one power connection. Both
 * children are built once in the constructor from the injected factories, using the given axis and
 * settings provider; only the length check also receives the culture. Callers reach the children
 * through the two getters. UpdateContent refreshes them in a fixed order: length check first, then
 * current check.
 */
using GuardClauses = Shared.Common.DomainModel.Commons.GuardClauses;
using System.Globalization;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power;

public class PowerConnectionDetailsController : IPowerConnectionDetailsController<PowerConnectionSelection>
{
    public IPowerConnectionDetailsLengthCheckControllerFactory DetailsLengthCheckControllerFactory { get; }

    public IPowerConnectionDetailsCurrentCheckControllerFactory PowerConnectionDetailsCurrentCheckControllerFactory { get; }

    public IPowerConnectionDetailsLengthCheckController DetailsLengthCheckController { get; }

    public IPowerConnectionDetailsCurrentCheckController DetailsCurrentCheckController { get; }

    public PowerConnectionDetailsController(IPowerConnectionDetailsLengthCheckControllerFactory detailsLengthCheckControllerFactory,
        IPowerConnectionDetailsCurrentCheckControllerFactory powerConnectionDetailsCurrentCheckControllerFactory,
        IReadOnlyAxis axis,
        IPowerConnectionSettingsProvider settingsProvider, CultureInfo cultureInfo)
    {
        // Only the two factories are checked here; the axis, settings provider and culture are
        // passed on to the factories as given.
        GuardClauses.Precondition.IsNotNull(detailsLengthCheckControllerFactory);
        GuardClauses.Precondition.IsNotNull(powerConnectionDetailsCurrentCheckControllerFactory);
        DetailsLengthCheckControllerFactory = detailsLengthCheckControllerFactory;
        PowerConnectionDetailsCurrentCheckControllerFactory = powerConnectionDetailsCurrentCheckControllerFactory;
        // The children are created once and kept for the controller's lifetime, so every getter
        // call and every UpdateContent works on these same instances.
        DetailsLengthCheckController = DetailsLengthCheckControllerFactory.Create(axis, settingsProvider, cultureInfo);
        DetailsCurrentCheckController =
            PowerConnectionDetailsCurrentCheckControllerFactory.Create(axis, settingsProvider);
    }

    /// <summary>
    /// Returns the stored instance typed as the common length-check interface rather than the
    /// power-specific one that the property exposes.
    /// </summary>
    public IConnectionDetailsLengthCheckController GetPowerConnectionDetailsLengthCheckController()
    {
        return DetailsLengthCheckController;
    }

    public IPowerConnectionDetailsCurrentCheckController GetPowerConnectionDetailsCurrentCheckController()
    {
        return DetailsCurrentCheckController;
    }

    /// <summary>
    /// Goes through the getters rather than the properties, so the refresh order is always length
    /// check before current check.
    /// </summary>
    public void UpdateContent()
    {
        GetPowerConnectionDetailsLengthCheckController().UpdateContent();
        GetPowerConnectionDetailsCurrentCheckController().UpdateContent();
    }
}
