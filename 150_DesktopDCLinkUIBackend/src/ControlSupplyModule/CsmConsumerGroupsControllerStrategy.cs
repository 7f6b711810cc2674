/*
 * Connects a search service for 24 V consumer groups to DC link change notifications and hands its
 * result on to listeners. GetInputData builds the service input from collector data for the stored
 * CSM id, and GetStateOfInputs always reports Done. RegisterForEvents subscribes this instance on
 * the DC link id, and any notification then raises InputChanged. SetSearchServiceResult stores the
 * result and raises ResultChanged, while the progress and state callbacks do nothing.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;

namespace Desktop.DCLink.UI.Backend.ControlSupplyModule;

public sealed class CsmConsumerGroupsControllerStrategy : ICsmConsumerGroupsControllerStrategy
{
    private readonly string _csmId;
    private readonly string _dcLinkId;
    private readonly IChangeObserver _changeObserver;
    private readonly ICsm24VConsumerGroupDataCollector _dataCollector;

    public Get24VConsumerGroupsResult? Result { get; private set; }

    public event EventHandler? ResultChanged;
    public event EventHandler? InputChanged;

    /// <summary>
    /// Notification codes watched on the DC link id; Notify does not check which of them arrived.
    /// </summary>
    private readonly HashSet<int> _dcLinkNotifications = [80035, 80038];

    public CsmConsumerGroupsControllerStrategy(
        string csmId,
        string dcLinkId,
        IChangeObserver changeObserver,
        ICsm24VConsumerGroupDataCollector dataCollector)
    {
        _csmId = csmId;
        _dcLinkId = dcLinkId;
        _changeObserver = changeObserver;
        _dataCollector = dataCollector;
    }

    public Get24VConsumerGroupsInput GetInputData()
    {
        // The collector is queried on each call, so the input reflects the data at the time of the
        // request rather than at construction.
        var data = _dataCollector.Create(_csmId);
        return new Get24VConsumerGroupsInput
        {
            Consumers = data.Consumers,
            MotorData = data.MotorData,
            Smes = data.Smes,
        };
    }

    public ValidationState GetStateOfInputs() => ValidationState.Done;

    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _dcLinkId, _dcLinkNotifications);
    }

    public void UnregisterFromEvents()
    {
        // Removes every registration held by this instance, not only the DC link one.
        _changeObserver.UnRegisterAll(this);
    }

    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(Get24VConsumerGroupsResult result)
    {
        Result = result;
        // Result is assigned before the event fires, so handlers that read Result see the new
        // value.
        ResultChanged?.Invoke(this, EventArgs.Empty);
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Raised for any delivered notification set, whatever codes it contains.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    Type IChangeNotifiable.GetType() => GetType();
}
