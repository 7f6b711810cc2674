/*
 * Keeps a UI-facing copy of a DC link's braking resistor suitability values, limits and validation
 * results, plus the mean braking power switch, and tracks whether a validation is pending.
 * Initialize registers for the validation-state notification and reads the current data once.
 * After that, each Notify re-reads everything from the DC link and raises
 * OnValidationStateChanged. SetMeanBrakingPowerEnabled writes straight to the DC link; the
 * MeanBrakingPowerEnabled property changes only when Initialize or a later notification reads the
 * value back. Deinitialize removes every registration made for this instance.
 */
using Desktop.DCLink.Infrastructure.Adapter;
using System;
using System.Collections.Generic;

using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.Infrastructure.Commons;

using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink;
using Shared.DCLink.DomainModel.BrakingResistor;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;

public class BrakingResistorSuitabilityController : IController, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly IDCLink _dcLink;


    public bool IsPending { get; private set; }
    
    public bool MeanBrakingPowerEnabled { get; private set; }
    
    public BrakingResistorSuitabilityValues Values { get; private set; }
    
    public BrakingResistorSuitabilityLimits Limits { get; private set; }
    
    public BrakingResistorValidationResult ValidationResults { get; private set; }
    
    
    public event EventHandler OnValidationStateChanged;
    
    
    public BrakingResistorSuitabilityController(
        IChangeObserver changeObserver,
        IDCLink dcLink)
    {
        _changeObserver = changeObserver;
        _dcLink = dcLink;
        
        IsPending = false;
    }

    public void Initialize()
    {
        _changeObserver.Register(this, _dcLink.Id, [
            DcLinkNotifications.BrakingResistorValidationStateChanged
        ]);
        
        // Reads the data without checking the validation state, so IsPending stays false here. A
        // null validation leaves all three properties null.
        var validation = _dcLink.GetBrakingResistorValidation();
        if (validation != null)
        {
            Values = validation.SuitabilityValues;
            Limits = validation.SuitabilityLimits;
            ValidationResults = validation.ValidationResults;
        }
        
        var meanBrakingPowerEnabled = _dcLink.GetMeanBrakingPowerEnabled();
        if (meanBrakingPowerEnabled != null)
        {
            MeanBrakingPowerEnabled = meanBrakingPowerEnabled.Value;
        }

    }

    public void Deinitialize()
    {
        _changeObserver.UnRegisterAll(this);
    }
    
    
    private void OnBrakingResistorValidationStateChanged()
    {

        // Only Done and Pending change anything. On Done the data is re-read, and it becomes null
        // if the DC link has no validation. On Pending the previous values stay visible while
        // IsPending is set. Any other state keeps both the flag and the previous values.
        ValidationState state = _dcLink.GetValidationStateForBrakingResistor();
        
        if (state == ValidationState.Done)
        {
            IsPending = false;
            var validation = _dcLink.GetBrakingResistorValidation();
            Values = validation?.SuitabilityValues;
            Limits = validation?.SuitabilityLimits;
            ValidationResults = validation?.ValidationResults;
        }
        else if (state == ValidationState.Pending)
        {
            IsPending = true;
        }

        // A null result from the DC link leaves the current switch value unchanged.
        var meanBrakingPowerEnabled = _dcLink.GetMeanBrakingPowerEnabled();
        if (meanBrakingPowerEnabled != null)
        {
            if (MeanBrakingPowerEnabled != meanBrakingPowerEnabled.Value)
            {
                MeanBrakingPowerEnabled = meanBrakingPowerEnabled.Value;
            }
        }
        
        // Raised after every notification whatever the state, so listeners must read IsPending to
        // tell final results from a running validation.
        OnValidationStateChanged?.Invoke(this, EventArgs.Empty);
    }
    
    public void SetMeanBrakingPowerEnabled(bool isMeanBrakingPowerChecked)
    {
        _dcLink.SetMeanBrakingPowerEnabled(isMeanBrakingPowerChecked);
    }


    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The notification set is ignored; any notification this instance receives triggers a full
        // re-read.
        OnBrakingResistorValidationStateChanged();
    }

    Type IChangeNotifiable.GetType()
    {
        return this.GetType();
    }

}
