/*
 * Builds the input for a configuration search on one braking module and keeps the state and result
 * the search service reports back. GetInputData reads order numbers, config context parameters and
 * a series ID from the module through its read-only interface. It adds the series ID to the
 * context and wraps everything in a braking-module builder behaviour together with the stored
 * culture. The service then calls SetSearchServiceState and SetSearchServiceResult, whose property
 * setters raise StateChanged and ResultChanged. Inputs are always reported as Done, and no change
 * events are subscribed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;

using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.Infrastructure.Commons;
using Shared.DCLink.DomainServices;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.ConfigurationEngineInterface.Implementation;

namespace Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;

public class BrakingResistorGetConfigControllerStrategy : IControllerStrategy<GetConfigurationInput, GetConfigurationResult>
{
    private GetConfigurationResult _result;
    private SearchServiceState _serviceState;
    
    private readonly CultureInfo _cultureInfo;
    private readonly IBrakingModule _brakingModule;
    
    
    public event EventHandler InputChanged;
    public event EventHandler ResultChanged;
    public event EventHandler StateChanged;
    
    public GetConfigurationResult Result
    {
        get => _result;
        // Raises ResultChanged on every assignment, including a repeat of the same value or null.
        set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    public SearchServiceState ServiceState
    {
        get => _serviceState;
        set
        {
            _serviceState = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    
    public BrakingResistorGetConfigControllerStrategy(IBrakingModule brakingModule, CultureInfo cultureInfo)
    {
        _brakingModule = brakingModule;
        _cultureInfo = cultureInfo;
    }
    
    public void RegisterForEvents()
    {
        
    }

    public void UnregisterFromEvents()
    {
        
    }

    public GetConfigurationInput GetInputData()
    {
        
        var orderNumbers = (_brakingModule as IReadOnlyBrakingModule)?.GetOrderNumbersForConfiguration();
        // When the module is not an IReadOnlyBrakingModule or returns null, an OrderNumbers with
        // all three parts null is used, so the builder behaviour always receives an object.
        orderNumbers ??= new OrderNumbers(null, null, null);
        Dictionary<string, object> configContextParameters = (Dictionary<string, object>)(_brakingModule as IReadOnlyBrakingModule)?.GetBrakingModuleConfigContextParameters()
                                                             ?? [];

        // The series ID is used twice: it is stored in the context under
        // ConfigContextList.SeriesID and also passed straight to the builder behaviour. With no
        // ID, the context holds only the module's own parameters.
        int? seriesId = (_brakingModule as IReadOnlyBrakingModule)?.GetSeriesIdFromDb();

        if (seriesId.HasValue)
        {
            configContextParameters.Add(ConfigContextList.SeriesID, seriesId);
        }

        ConfigContext context = new(configContextParameters);

        GetConfigurationInput input = new(new ConfigInputBuilder(
            new BrakingModuleConfigInputBuilderBehaviour(seriesId, orderNumbers, context, _cultureInfo)),
            ConfigurationUseCase.Other);

        return input;
    }

    public ValidationState GetStateOfInputs()
    {
        // Always Done, because the strategy makes no input checks of its own.
        return ValidationState.Done;
    }
    
      
    public void SetSearchServiceState(SearchServiceState state)
    {
        ServiceState = state;
    }
    
    public void SetSearchServiceProgress(int progress)
    {
        // not needed here
    }
    
    public void SetSearchServiceResult(GetConfigurationResult result)
    {
        Result = result;
    }
    
    public void Unused()
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

}
