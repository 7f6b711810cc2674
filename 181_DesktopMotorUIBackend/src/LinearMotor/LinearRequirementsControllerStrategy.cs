/*
 * Supplies the linear application requirements service with its input and decides which change
 * notifications the shared requirements logic listens to. Registration for load distribution puts
 * this strategy on the change observer under the axis id with a fixed set of notification ids.
 * Load cycle registration does nothing, and GetInputData wraps a load data provider created for
 * the axis id.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearApplicationRequirements;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.LinearMotor;

/// <summary>
/// LinearRequirementsControllerStrategy
/// </summary>
public class
    LinearRequirementsControllerStrategy :
        RequirementsControllerStrategyBase<GetLinearApplicationRequirementsInput,
            GetLinearApplicationRequirementsResult>
{
    /// <inheritdoc />
    public ILoadDataProviderForLinearMotorsFactory LoadDataProviderFactory { get; }
    
    /// <summary>
    /// Required notifications for load distribution when executing the Service
    /// </summary>
    protected HashSet<int> _loadDistributionNotifications { get; } =
        new HashSet<int>
        {
            60603,
            60604,
            60605,
            60606,
            60607
        };

    /// <summary>
    /// Constructor
    /// </summary>
    public LinearRequirementsControllerStrategy(IReadOnlyAxis readOnlyAxis, IChangeObserver changeObserver,
        ILoadDataProviderForLinearMotorsFactory loadDataProviderFactory) : base(readOnlyAxis, changeObserver)
    {
        // The factory is kept so GetInputData can build a provider for the current axis each time.
        LoadDataProviderFactory = loadDataProviderFactory;
    }

    /// <inheritdoc />
    protected override void RegisterForLoadDistributionEvents()
    {
        // This strategy is registered under the axis id with exactly the notification ids in the
        // set above.
        ChangeObserver.Register(this, ReadOnlyAxis.Id, _loadDistributionNotifications);
    }

    /// <inheritdoc />
    protected override void UnRegisterFromLoadDistributionEvents()
    {
        // Unregistering needs only the strategy and the axis id, without the notification set.
        ChangeObserver.UnRegister(this, ReadOnlyAxis.Id);
    }

    /// <inheritdoc />
    protected override void RegisterForLoadCycleEvents(IReadOnlyLoadCycle readOnlyLoadCycle)
    {
        // This strategy doesn't require any event registrations for load cycles.
    }

    /// <inheritdoc />
    protected override void UnRegisterFromLoadCycleEvents()
    {
        // This strategy doesn't require any event registrations for load cycles.
    }

    /// <inheritdoc />
    public override GetLinearApplicationRequirementsInput GetInputData()
    {
        // A fresh provider is created from the axis id on every call through
        // CreateForFindSuitables.
        return new GetLinearApplicationRequirementsInput(LoadDataProviderFactory.CreateForFindSuitables(ReadOnlyAxis.Id));
    }
}
