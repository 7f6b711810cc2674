/*
 * Keeps the two child-controller factories and passes them to every
 * PowerConnectionDetailsController it creates. As a result, all created controllers share the same
 * factory instances, while each gets its own axis, settings provider and culture. Only the
 * constructor checks for null; Create adds no checks of its own.
 */
using GuardClauses = Shared.Common.DomainModel.Commons.GuardClauses;
using System.Globalization;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power;
using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Power.SettingsProvider;
using Desktop.Cable.UI.Common.ConnectionSelection.Power;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Cable.UI.Backend.ConnectionSelection.Power;

public class PowerConnectionDetailsControllerFactory : IPowerConnectionDetailsControllerFactory
{
    public IPowerConnectionDetailsLengthCheckControllerFactory DetailsLengthCheckControllerFactory { get; }

    public IPowerConnectionDetailsCurrentCheckControllerFactory PowerConnectionDetailsCurrentCheckControllerFactory { get; }

    public PowerConnectionDetailsControllerFactory(IPowerConnectionDetailsLengthCheckControllerFactory detailsLengthCheckControllerFactory, 
        IPowerConnectionDetailsCurrentCheckControllerFactory powerConnectionDetailsCurrentCheckControllerFactory)
    {
        GuardClauses.Precondition.IsNotNull(detailsLengthCheckControllerFactory);
        GuardClauses.Precondition.IsNotNull(powerConnectionDetailsCurrentCheckControllerFactory);
        // Stored once and reused by every Create call.
        DetailsLengthCheckControllerFactory = detailsLengthCheckControllerFactory;
        PowerConnectionDetailsCurrentCheckControllerFactory = powerConnectionDetailsCurrentCheckControllerFactory;
    }

    /// <summary>
    /// Each call returns a new controller, whose constructor immediately builds its length-check
    /// and current-check children from the stored factories.
    /// </summary>
    public IPowerConnectionDetailsController<PowerConnectionSelection> Create(IReadOnlyAxis axis, IPowerConnectionSettingsProvider settingsProvider, CultureInfo cultureInfo)
    {
        return new PowerConnectionDetailsController(DetailsLengthCheckControllerFactory,
                PowerConnectionDetailsCurrentCheckControllerFactory,
                axis, settingsProvider, cultureInfo);
    }

}
