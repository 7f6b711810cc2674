/*
 * Gathers the input for a 24 V view-data search and passes the search result and state back to
 * listeners. RegisterForEvents subscribes this strategy to change notifications on the DC link,
 * its first line module and its first braking module. Any such notification raises InputChanged,
 * and the caller can then call GetInputData to collect fresh item inputs, order data, DC link data
 * and consumer groups. The search service hands back its output through SetSearchServiceResult,
 * which stores it and raises ResultChanged. UnregisterFromEvents drops every registration again.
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
using Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDcLink24VViewData;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainModel.DcLink24V;
using Shared.DCLink.DomainModel.Enums;
using Shared.DCLink.DomainServices.Arrangement;
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.DcLink24V;

public sealed class GetDcLink24VViewDataControllerStrategy : IControllerStrategyWithResult<GetDcLink24VViewDataInput, GetDcLink24VViewDataResult>  , IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly IArrangementInputCollector _inputCollector;
    private readonly IDCLink _dcLink;
    /// <summary>
    /// Stays null until SetSearchServiceResult runs, so reading Result before then throws
    /// InvalidOperationException.
    /// </summary>
    private GetDcLink24VViewDataResult? _result;

    public GetDcLink24VViewDataResult Result
    {
        get => _result ?? throw new InvalidOperationException("Result should not be null.");
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public SearchServiceState State { get; private set; }

    public event EventHandler? ResultChanged;
    public event EventHandler? InputChanged;

    public GetDcLink24VViewDataControllerStrategy(IChangeObserver changeObserver, IArrangementInputCollector inputCollector, IDCLink dcLink)
    {
        _changeObserver = changeObserver;
        _inputCollector = inputCollector;
        _dcLink = dcLink;
    }

    public GetDcLink24VViewDataInput GetInputData()
    {
        // Every item input passes through SetCorrectBrakingModuleId, and ToArray runs that mapping
        // once instead of on each enumeration.
        var itemInputs = _inputCollector.GetItemInputs(_dcLink).Select(SetCorrectBrakingModuleId).ToArray();
        // A null order-data sequence becomes an empty array, so OrderInfo is never null.
        var orderInfo = _dcLink.GetArrangementOrderData()?.ToArray() ?? Array.Empty<ArrangementOrderData>();
        DataForDcLink dataForDcLink = _inputCollector.GetDataForDcLink(_dcLink.Id);
        // Without a control supply module group this yields no groups; otherwise each control
        // supply module adds one group from Get24VConsumerGroup(true).
        IEnumerable<ConsumerGroup> csmConsumerGroups = _dcLink.GetControlSupplyModuleGroup()?.GetControlSupplyModules().Select(x => x.Get24VConsumerGroup(true))
                                                       ?? Array.Empty<ConsumerGroup>();
        IEnumerable<ConsumerGroup> dcLinkConsumerGroups = _dcLink.Get24VConsumerGroups();

        // The DC link's own groups come first, followed by the control-supply-module groups; for
        // example, two DC link groups and one module group give three entries, with the module
        // group at index 2.
        return new GetDcLink24VViewDataInput
        {
            ArrangementItemInputs = itemInputs,
            OrderInfo = orderInfo,
            DataForDcLink = dataForDcLink,
            ConsumerGroups = [.. dcLinkConsumerGroups, .. csmConsumerGroups]
        };
    }

    /// <summary>
    /// Inputs of the BrakingModule main type get the Id of the first braking module on the DC link.
    /// The input object is changed in place and returned, and at least one braking module must
    /// exist whenever such an input is present.
    /// </summary>
    private ArrangementItemInput SetCorrectBrakingModuleId(ArrangementItemInput input)
    {
        if (input.TypeInfo.MainType != ArrangementItemType.BrakingModule)
        {
            return input;
        }

        input.Id = _dcLink.GetBrakingModules()[0].Id;
        return input;
    }

    /// <summary>
    /// No check is made on the inputs; the state is reported as Done every time.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Done;
    }

    /// <summary>
    /// The notification contents are not inspected, so any registered notification raises
    /// InputChanged.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    public void RegisterForEvents()
    {
        // The DC link is observed for seven notification ids.
        _changeObserver.Register(this, _dcLink.Id, new HashSet<int> { 80035, 80002, 80016, 80022, 80021, 80037, 80039 });

        // Only the first line module and the first braking module are observed, and each
        // registration is skipped when that module is absent.
        var lineModule = _dcLink.GetLineModules().FirstOrDefault();
        if (lineModule is not null)
        {
            _changeObserver.Register(this, lineModule.Id, new HashSet<int> { 40002, 40003, 40005 });
        }

        var brakingModule = _dcLink.GetBrakingModules().FirstOrDefault();
        if (brakingModule is not null)
        {
            _changeObserver.Register(this, brakingModule.Id, new HashSet<int> { 81000 });
        }
    }

    /// <summary>
    /// Progress reports are ignored.
    /// </summary>
    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(GetDcLink24VViewDataResult result)
    {
        Result = result;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public void UnregisterFromEvents()
    {
        // This also removes the line-module and braking-module registrations, because all of them
        // were made with this same instance.
        _changeObserver.UnRegisterAll(this);
    }
}
