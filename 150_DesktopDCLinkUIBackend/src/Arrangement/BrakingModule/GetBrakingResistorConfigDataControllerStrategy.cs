/*
 * Holds the configuration for a braking resistor config data search and reports the search state
 * and result. RaiseConfigurationChanged stores a configuration and raises InputChanged.
 * GetInputData wraps whatever is stored, and GetStateOfInputs reports Failed until a non-null
 * configuration has been set. The DataResult and State setters raise ResultChanged and
 * StateChanged on every assignment.
 */
using System;

using Desktop.Common.UI.Backend.Controller;

using Shared.Common.Infrastructure.Commons;
using Shared.DCLink.ApplicationServices.SS_GetBrakingResistorConfigData;

using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;

public class GetBrakingResistorConfigDataControllerStrategy: IControllerStrategy<GetBrakingResistorConfigDataInput, GetBrakingResistorConfigDataResult>
{
    private GetBrakingResistorConfigDataResult _dataResult;
    private SearchServiceState _state;
    /// <summary>
    /// Null until RaiseConfigurationChanged is called; passing null again makes the inputs Failed.
    /// </summary>
    private IConfiguration _configuration;
    
    
    public event EventHandler ResultChanged;
    
    public event EventHandler StateChanged;
    
    public GetBrakingResistorConfigDataResult DataResult
    {
        get => _dataResult;
        set
        {
            _dataResult = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    public SearchServiceState State 
    { 
        get => _state; 
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    
    public event EventHandler InputChanged;
    
    
    
    public void RegisterForEvents()
    {
        // nothing needed here
    }
    
    public void UnregisterFromEvents()
    {
        // nothing needed here
    }

    public GetBrakingResistorConfigDataInput GetInputData()
    {
        return new GetBrakingResistorConfigDataInput(_configuration);
    }

    public ValidationState GetStateOfInputs()
    {
        if (_configuration == null)
        {
            return ValidationState.Failed;
        }
        
        return ValidationState.Done;
    }
    
    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }
    
    public void SetSearchServiceProgress(int progress)
    {
        // NOTE: Not needed here.
    }
    
    public void SetSearchServiceResult(GetBrakingResistorConfigDataResult result)
    {
        DataResult = result;
    }
    
    public void RaiseConfigurationChanged(IConfiguration configuration)
    {
        _configuration = configuration;
        
        // The configuration is stored before the event fires, so handlers that call GetInputData
        // see the new value.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
