/*
 * Connects a search service for CSM data to change notifications on a DC link and on its assigned
 * axes. GetInputData asks the factory for input using the DC link id and CSM id, and
 * GetStateOfInputs always reports Done. RegisterForEvents subscribes one code on the DC link and
 * another code on each currently assigned axis. When the DC link code arrives, Notify rebuilds
 * those subscriptions so they follow the current axis assignment, then raises InputChanged. A
 * delivered result is stored before ResultChanged is raised.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.ApplicationServices.SS_GetCsmData;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.ControlSupplyModule;

public sealed class CsmDataControllerStrategy : ICsmDataControllerStrategy
{
    private readonly IReadOnlyDCLink _dcLink;
    private readonly string _csmId;
    private readonly IChangeObserver _changeObserver;
    private readonly ICsmDataProviderInputFactory _csmDataProviderInputFactory;
    private readonly HashSet<string> _axisIds;
    public GetCsmDataResult? Result { get; private set; }

    public event EventHandler? ResultChanged;
    public event EventHandler? InputChanged;

    /// <summary>
    /// Code watched on the DC link; receiving it in Notify triggers re-registration.
    /// </summary>
    private readonly HashSet<int> _dcLinkNotifications = [80001];
    /// <summary>
    /// Code watched on each assigned axis id.
    /// </summary>
    private readonly HashSet<int> _portfolioNotifications = [20106];

    public CsmDataControllerStrategy(
        IReadOnlyDCLink dclink,
        string csmId,
        IChangeObserver changeObserver,
        ICsmDataProviderInputFactory csmDataProviderInputFactory)
    {
        _dcLink = dclink;
        _csmId = csmId;
        _changeObserver = changeObserver;
        _csmDataProviderInputFactory = csmDataProviderInputFactory;
        _axisIds = [];
    }

    public GetCsmDataInput GetInputData()
    {
        var input = _csmDataProviderInputFactory.Create(_dcLink.Id, _csmId);
        // Only the installation altitude and order number from the factory output go into the
        // service input.
        return new GetCsmDataInput(input.InstallationAltitude, input.OrderNumber);
    }

    public ValidationState GetStateOfInputs() => ValidationState.Done;

    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _dcLink.Id, _dcLinkNotifications);

        // Axes are copied to an array first, and each one gets its own registration, so two
        // assigned axes plus the DC link give three Register calls.
        foreach (var axisId in _dcLink.GetAssignedAxes().ToArray())
        {
            _changeObserver.Register(this, axisId, _portfolioNotifications);
        }
    }

    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
        _axisIds.Clear();
    }

    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(GetCsmDataResult result)
    {
        Result = result;
        ResultChanged?.Invoke(this, EventArgs.Empty);
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Unregistering first drops subscriptions for axes that are no longer assigned, and then
        // the current axes are registered again.
        if (notifications.ContainsAnyNotifications(80001))
        {
            UnregisterFromEvents();
            RegisterForEvents();
        }

        // Raised whether or not re-registration happened.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    Type IChangeNotifiable.GetType() => GetType();
}
