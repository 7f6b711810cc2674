/*
 * Exposes a converter's dimensioning specifications to the UI and caches them in
 * ConverterDimSpecs. The cache is read at construction and refreshed after SetDimSpecs writes
 * through to the converter. It is also refreshed whenever the observer reports a converter
 * notification, once Initialize has registered this instance. Each real change raises
 * DimSpecsChanged.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;

namespace Desktop.Converter.UI.Backend.Common.Controllers;

public class BaseDimSpecsController : IController, IChangeNotifiable
{
    private readonly HashSet<int> _converterNotifications = 
    [
        40006, // On/Off of IGBT dimensioning settings
    ];
    
    public event EventHandler DimSpecsChanged;
    protected IConverter Converter { get; set; }

    private ConverterDimSpecs _converterDimSpecs;

    public ConverterDimSpecs ConverterDimSpecs
    {
        get => _converterDimSpecs;
        set
        {
            // Null values are ignored, and an unchanged value raises no event. During the
            // constructor no handler can be attached yet, so the first read notifies no one.
            if (value != null && !value.Equals(_converterDimSpecs))
            {
                _converterDimSpecs = value;
                OnDimSpecsChanged();
            }
        }
    }

    protected IChangeObserver ChangeObserver { get; }

    public BaseDimSpecsController(IChangeObserver changeObserver, IConverter converter)
    {
        ChangeObserver = changeObserver;
        Converter = converter;

        RefreshDimSpecs();
    }

    public virtual void Initialize()
    {
        ChangeObserver.Register(this, Converter.Id, _converterNotifications);
    }

    public void Deinitialize()
    {
        // Drops every registration of this instance, not only the converter one made in
        // Initialize.
        ChangeObserver.UnRegisterAll(this);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The kind of notification is not checked; any one triggers a refresh.
        UpdateDimSpecs();
    }

    public void SetDimSpecs(bool considerIgbtLowOutputFreqency, bool considerIgbtServiceLife)
    {
        Converter.SetDimensioningSpecifications(new ConverterDimSpecs(considerIgbtLowOutputFreqency, considerIgbtServiceLife));
        
        // Reading back after the write makes ConverterDimSpecs reflect what the converter stored.
        RefreshDimSpecs();
    }

    public ConverterDimSpecs GetDimSpecs()
    {
        // Reads the converter directly, bypassing the cache, and falls back to a default instance
        // when there is no converter or it returns null.
        return Converter?.GetDimensioningSpecifications() ?? new ConverterDimSpecs();
    }
    
    protected virtual void UpdateDimSpecs()
    {
        RefreshDimSpecs();
    }

    private void RefreshDimSpecs()
    {
        ConverterDimSpecs = Converter.GetDimensioningSpecifications();
    }

    protected void OnDimSpecsChanged()
    {
        DimSpecsChanged?.Invoke(this, EventArgs.Empty);
    }

    public bool GetIsLowVoltageSupplySystem()
    {
        return Converter.GetIsLowVoltageSupplySystem();
    }

#region x Implementation of IChangeNotifiable
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
#endregion
}
