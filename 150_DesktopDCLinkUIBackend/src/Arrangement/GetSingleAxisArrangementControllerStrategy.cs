/*
 * Acts as the strategy that supplies input for the DC link arrangement search and holds its
 * result. RegisterForEvents subscribes to the change observer for this DC link's id with the codes
 * in NotificationsForDcLink. Any notification it then receives raises InputChanged. GetInputData
 * gathers item inputs and DC link data from the input collector, along with whether the DC link
 * validates as Ok. Results and states come back through the SetSearchService methods and are
 * re-raised as events. Members are virtual or protected so subclasses can change registration and
 * input building.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DCLink.ApplicationServices.SS_GetDcLinkArrangement;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.Arrangement;

public class GetSingleAxisArrangementControllerStrategy : IControllerStrategyWithResult<GetDcLinkArrangementInput, GetDcLinkArrangementResult>, IChangeNotifiable
{
    protected readonly IChangeObserver _changeObserver;
    protected readonly IProject _project;
    protected readonly IDCLink _dcLink;
    protected readonly IArrangementInputCollector _inputCollector;

    private SearchServiceState _state;
    private GetDcLinkArrangementResult _result;

    public event EventHandler InputChanged;
    public event EventHandler StateChanged;
    public event EventHandler ResultChanged;

    /// <summary>
    /// The notification codes passed to the observer. This set is read when RegisterForEvents runs;
    /// it is protected and not readonly, so subclasses can replace it.
    /// </summary>
    protected HashSet<int> NotificationsForDcLink = new HashSet<int> { 80002 };

    public SearchServiceState State
    {
        get => _state;
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public GetDcLinkArrangementResult Result
    {
        get => _result;
        private set
        {
            _result =  value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// _dcLink is null when project is null or the id is unknown. RegisterForEvents, GetInputData
    /// and GetStateOfInputs dereference it, so the id must resolve.
    /// </summary>
    public GetSingleAxisArrangementControllerStrategy(IChangeObserver changeObserver, IProject project, string dcLinkId, IArrangementInputCollector inputCollector)
    {
        _changeObserver = changeObserver;
        _project = project;
        _dcLink = project?.GetDCLinkById(dcLinkId);
        _inputCollector = inputCollector;
    }

    #region Implementation of IControllerBase
    public virtual void RegisterForEvents() => _changeObserver.Register(this, _dcLink.Id, NotificationsForDcLink);

    /// <summary>
    /// Removes every registration this instance holds, not only the DC link one.
    /// </summary>
    public virtual void UnregisterFromEvents() => _changeObserver.UnRegisterAll(this);

    /// <summary>
    /// The item inputs are materialized with ToArray, so later changes to the collector's source do
    /// not alter the input already built. The validity flag is true only for ValidationResult.Ok;
    /// any other result sends false.
    /// </summary>
    public virtual GetDcLinkArrangementInput GetInputData()
    {
        var inputDataForArrangement = _inputCollector.GetItemInputs(_dcLink).ToArray();
        var dataForDcLink = _inputCollector.GetDataForDcLink(_dcLink.Id);
        
        var isDcLinkValid = _dcLink.GetValidationResult() == Shared.Common.DomainModel.Commons.Enums.ValidationResult.Ok;
        
        return new GetDcLinkArrangementInput(inputDataForArrangement, null, dataForDcLink, isDcLinkValid, false);
    }

    /// <summary>
    /// Passes the DC link's own validation state through, so the search is gated by the DC link's
    /// validity.
    /// </summary>
    public ValidationState GetStateOfInputs() => _dcLink.GetValidationState();

    #endregion


    #region Implementation of ISearchServiceController<GetDcLinkArrangementResult>

    public void SetSearchServiceState(SearchServiceState state) => State = state;

    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(GetDcLinkArrangementResult result) => Result = result;

    #endregion


    /// <summary>
    /// Shaped as an EventHandler, so it can be subscribed to other objects' events and forward them
    /// as InputChanged.
    /// </summary>
    protected void OnRelevantInputChanged(object sender, EventArgs e)
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    #region Implementation of IChangeNotifiable

    /// <summary>
    /// The notification set is not inspected; every notification delivered by the observer counts
    /// as an input change.
    /// </summary>
    public virtual void Notify(IReadOnlySet<OccurredNotifications> notifications) => InputChanged?.Invoke(this, EventArgs.Empty);

    /// <summary>
    /// Explicit interface implementation that forwards to object.GetType, so it returns the runtime
    /// type, including any subclass.
    /// </summary>
    Type IChangeNotifiable.GetType() => GetType();

    #endregion
}
