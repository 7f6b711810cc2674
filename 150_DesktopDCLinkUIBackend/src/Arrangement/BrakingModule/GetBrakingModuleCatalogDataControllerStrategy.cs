/*
 * Supplies the input for a braking module catalog data search and keeps the state and result the
 * service reports. While registered, each braking resistor validation notification on the DC link
 * raises InputChanged, which tells listeners to fetch new input. GetInputData takes the braking
 * resistor ID and the base type order number from the DC link's braking modules. The State and
 * Result setters are private, are fed only through SetSearchServiceState and
 * SetSearchServiceResult, and each raises its own change event.
 */
using Desktop.DCLink.Infrastructure.Adapter;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DCLink.ApplicationServices.SS_GetBrakingModuleCatalogData;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using System;
using System.Collections.Generic;

namespace Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;

public class GetBrakingModuleCatalogDataControllerStrategy: IControllerStrategy<GetBrakingModuleCatalogDataInput, GetBrakingModuleCatalogDataResult>, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    
    private readonly IDCLink _dcLink;
    
    private SearchServiceState _state;
    
    private GetBrakingModuleCatalogDataResult _result;
    
    
    public event EventHandler InputChanged;
    
    public event EventHandler StateChanged;
    
    public event EventHandler ResultChanged;
    
    public SearchServiceState State 
    { 
        get => _state; 
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    public GetBrakingModuleCatalogDataResult Result 
    { 
        get => _result; 
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public GetBrakingModuleCatalogDataControllerStrategy(IChangeObserver changeObserver, IDCLink dcLink)
    {
        _dcLink = dcLink;
        _changeObserver = changeObserver;
    }


	public GetBrakingModuleCatalogDataInput GetInputData()
	{
	    string brakingResistorId = null;
	    string orderNumber = null;
	    
	    // With several braking modules the last one's values are used. With none, both values stay
	    // null and the input is built from two nulls.
	    foreach (var brakingModule in _dcLink.GetBrakingModules())
	    {
	        brakingResistorId = brakingModule.GetBrakingResistorId();
	        // A null OrderNumbers leaves the order number null, while the resistor ID from the
	        // same module is kept.
	        orderNumber = brakingModule.GetOrderNumbersForConfiguration()?.BaseTypeOrderNumber;
	    }
	    
	    return new GetBrakingModuleCatalogDataInput(brakingResistorId, orderNumber);
	}

    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Done;
    }

    public void SetSearchServiceProgress(int progress)
    {
        // NOTE: Not needed here
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public void SetSearchServiceResult(GetBrakingModuleCatalogDataResult result)
    {
        Result = result;
    }

    public void RegisterForEvents()
    {
        // Pair each call with UnregisterFromEvents, which removes every registration of this
        // instance.
        _changeObserver.Register(this, _dcLink.Id,
        [
            DcLinkNotifications.BrakingResistorValidationStateChanged
        ]);
    }
    
    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }
    
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only signals the change; the new input is built when GetInputData is called again.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }


    Type IChangeNotifiable.GetType()
    {
        return this.GetType();
    }
}
