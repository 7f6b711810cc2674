/*
 * Builds the input for the auxiliary current consumption search from the axis and keeps the
 * matching change subscriptions current. GetInputData nests a motor consumer inside a converter
 * consumer, adds converter articles and hubs once per unit of quantity, and attaches sensor and
 * terminal modules, provider instances and the extra 24 V currents read from the held frequency
 * converter. RegisterForEvents subscribes on the axis id, on each product's device id and on the
 * converter id, and Notify redoes those subscriptions when products or the converter are replaced.
 * The search service reports state and result back through the setters, which raise StateChanged
 * and ResultChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetAuxiliaryCurrentConsumption;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.FrequencyConverter.ControllerStrategies;

/// <summary>
/// Acts both as the controller strategy for the search and as the change listener that decides when
/// its input must be rebuilt.
/// </summary>
public class AuxiliaryCurrentConsumptionControllerStrategy(IChangeObserver changeObserver, IAxis axis, IMotorAuxCurrentProviderFactory motorAuxCurrentProviderFactory, ICableAuxCurrentProviderFactory cableAuxCurrentProviderFactory) 
    : IControllerStrategy<GetAuxiliaryCurrentConsumptionInput, GetAuxiliaryCurrentConsumptionResult>, IChangeNotifiable
{
    #region Fields

    private readonly IChangeObserver _changeObserver = changeObserver;
    private readonly IAxis _axis = axis;
    
    private readonly IMotorAuxCurrentProviderFactory _motorAuxCurrentProviderFactory = motorAuxCurrentProviderFactory;
    private readonly ICableAuxCurrentProviderFactory _cableAuxCurrentProviderFactory = cableAuxCurrentProviderFactory;

    /// <summary>
    /// Last result and state pushed in by the search service; only the private property setters
    /// write them, so every change raises its event.
    /// </summary>
    private GetAuxiliaryCurrentConsumptionResult? _result;
    private SearchServiceState _state;
    
    /// <summary>
    /// Product handles cached by RegisterProducts and cleared by UnRegisterProducts; they are kept
    /// so the exact device ids subscribed to can be unsubscribed later. GetInputData reads the
    /// motor product's order number from here, so it stays empty until RegisterForEvents has run.
    /// </summary>
    private IReadOnlyProduct? _readOnlyFrequencyConverterProduct;
    private IReadOnlyProduct? _readOnlyMotorProduct;

    /// <summary>
    /// Converter currently subscribed to. It is the source of the extra 24 V currents and the
    /// target of the two setters at the end of the class.
    /// </summary>
    private IFrequencyConverter? _frequencyConverter;

    /// <summary>
    /// Notification id sets passed to the observer. The ids are compared only by equality, and
    /// Notify also tests 20003 and 40008 directly.
    /// </summary>
    private readonly HashSet<int> _axisNotifications = [20001, 20002, 20003, 20004];
    private readonly HashSet<int> _cableNotifications = [50010];
    private readonly HashSet<int> _productNotifications = [10020];
    private readonly HashSet<int> _converterNotifications = [40008];

    #endregion


    #region Events
    
    public event EventHandler? StateChanged;
    public event EventHandler? ResultChanged;
    /// <summary>
    /// Raised from Notify when a converter notification arrives, so bound views can reread
    /// ExtraRatedCurrent and ExtraPeakCurrent.
    /// </summary>
    public event EventHandler? ExtraCurrentsChanged;

    #endregion


    #region Properties

    public GetAuxiliaryCurrentConsumptionResult? Result 
    {
       get => _result; 
       private set
       {
           _result = value;
           ResultChanged?.Invoke(this,  EventArgs.Empty);
       }
    }

    public SearchServiceState State
    {
        get =>  _state; 
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    
    /// <summary>
    /// Queries the converter again on each read and returns only the rated value. With no converter
    /// held, both locals keep their null start values, so the property returns null.
    /// </summary>
    public NumericInputValue? ExtraRatedCurrent
    {
        get
        {
            NumericInputValue? extraRatedCurrent = null;
            NumericInputValue? extraPeakCurrent = null;
            _frequencyConverter?.TryGetExtraCurrentsFor24V(out extraRatedCurrent, out extraPeakCurrent);
            return extraRatedCurrent;
        }
    }

    /// <summary>
    /// Mirrors ExtraRatedCurrent with the same query, but returns the peak value.
    /// </summary>
    public NumericInputValue? ExtraPeakCurrent
    {
        get
        {
            NumericInputValue? extraRatedCurrent = null;
            NumericInputValue? extraPeakCurrent = null;
            _frequencyConverter?.TryGetExtraCurrentsFor24V(out extraRatedCurrent, out extraPeakCurrent);
            return extraPeakCurrent;
        }
    }

    #endregion


    #region IStrategy

    public event EventHandler? InputChanged;
    
    /// <summary>
    /// Rebuilds the whole input from current axis state on every call, so it reflects whatever the
    /// observer reported last.
    /// </summary>
    public GetAuxiliaryCurrentConsumptionInput GetInputData()
    {
        (string orderNumberWithoutShortOptions, string shortOptions) = _readOnlyMotorProduct?.GetProductOrderNumber("Motor") ?? (string.Empty, string.Empty);

        // A motor consumer is added only when the motor product yields a non-empty order number.
        // If no motor product is cached, the fallback pair of empty strings skips this branch and
        // leaves the list empty.
        List<AuxSecondaryCurrentConsumer> secondaryAuxModules = new List<AuxSecondaryCurrentConsumer>();
        if (!string.IsNullOrEmpty(orderNumberWithoutShortOptions))
        {
            IProductDataID? motorId = null;
            IReadOnlyMotor? motor = _axis.GetMotor();
            if (motor is not null)
                motorId = motor.GetSelectedBaseTypeDataId();

            AuxSecondaryCurrentConsumer motorAuxModule = new(orderNumberWithoutShortOptions, shortOptions, ProductType.Motor, motorId);
            secondaryAuxModules.Add(motorAuxModule);
        }

        // Expands each article by its quantity. For example, an article with Quantity 3 adds three
        // identical order number and short option tuples, and a quantity of 0 adds none. Hub
        // articles become one Simple24VConsumer each in the same way, with a null order number
        // turned into an empty string.
        IProductDataID? converterId = null;
        List<(string OrderNumberWithoutShortOptions, string ShortOptions)> converterArticleOrderNumbers = [];
        IReadOnlyFrequencyConverter? converter = _axis.GetFrequencyConverter();
        var hubs = new List<Shared.Common.DomainModel.Commons.PowerSupply24V.Simple24VConsumer>();
        if (converter is not null)
        {
            converterId = _frequencyConverter!.GetSelectedBaseTypeDataId();
            foreach (ArticleWithQuantity converterArticleOrderNumber in converter.GetArticles().ToList())
                for (var i = 0; i < converterArticleOrderNumber.Quantity; i++)
                    converterArticleOrderNumbers.Add((converterArticleOrderNumber.OrderNumberWithoutShortOptions, converterArticleOrderNumber.ShortOptions));

            foreach (ArticleWithQuantity hub in converter.GetHubArticles().ToList())
                for (var i = 0; i < hub.Quantity; i++)
                    hubs.Add(new Shared.Common.DomainModel.Commons.PowerSupply24V.Simple24VConsumer("Hub", hub.OrderNumber ?? string.Empty));
        }

        // The motor list goes in as the secondary consumers of the converter consumer, so the
        // motor's consumption is nested under the converter. Sensor and terminal modules are
        // looked up by axis id.
        AuxPrimaryCurrentConsumer converterAuxModule = new(converterArticleOrderNumbers, ProductType.FrequencyConverter, converterId, secondaryAuxModules, _cableAuxCurrentProviderFactory.GetSensorModules(_axis.Id), _cableAuxCurrentProviderFactory.GetTerminalModules(_axis.Id), hubs);

        IAuxiliaryCurrentDataProvider motorCurrentProvider = _motorAuxCurrentProviderFactory.CreateForMotor(_axis.Id);
        IAuxiliaryCurrentDataProvider cableCurrentProvider = _cableAuxCurrentProviderFactory.CreateAuxCurrentProvider();

        // The extra currents come through the properties above, so each one triggers a separate
        // converter query, and it is null when no converter is held.
        return new GetAuxiliaryCurrentConsumptionInput(converterAuxModule, motorCurrentProvider, cableCurrentProvider, ExtraRatedCurrent?.DomainValue, ExtraPeakCurrent?.DomainValue);
    }

    /// <summary>
    /// This strategy never reports its inputs as invalid.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Valid;
    }

    /// <summary>
    /// Axis and cable ids are subscribed on the axis id, while product and converter subscriptions
    /// go through helpers that also cache the objects needed to unsubscribe later.
    /// </summary>
    public void RegisterForEvents()
    {
        _changeObserver.Register(this, _axis.Id, _axisNotifications);
        _changeObserver.Register(this, _axis.Id, _cableNotifications);
        
        RegisterProducts();

        IFrequencyConverter? freqConv = _axis.GetFrequencyConverter();
        if (freqConv is not null)
            RegisterFrequencyConverter(freqConv);       
    }
    
    /// <summary>
    /// One call drops every subscription of this listener, including the ones for products and the
    /// converter.
    /// </summary>
    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// Progress reports are ignored.
    /// </summary>
    public void SetSearchServiceProgress(int progress)
    {
        return;
    }

    public void SetSearchServiceResult(GetAuxiliaryCurrentConsumptionResult result)
    {
        Result = result;
    }
    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }
    #endregion


    #region ChangeListener.IChangeNotifiable

    /// <summary>
    /// The checks run in order: products are re-subscribed first, then the converter if 20003 is
    /// present. Because 20003 is also in the axis set, that id triggers both. InputChanged is
    /// raised last, on every notification, so listeners rebuild the input against the refreshed
    /// subscriptions.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        if (notifications.Any(x => x.GetNotificationIds().Intersect(_axisNotifications).Any()))
            HandleProductCreationOrRemoval();

        if (notifications.Any(x => x.GetNotificationIds().Contains(20003)))
            HandleConverterCreationOrRemoval();

        if (notifications.Any(x => x.GetNotificationIds().Contains(40008)))
            ExtraCurrentsChanged?.Invoke(this, EventArgs.Empty);

        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Products that are absent are skipped and their fields stay as they were, which is null after
    /// UnRegisterProducts.
    /// </summary>
    private void RegisterProducts()
    {
        IReadOnlyProduct? freqConv = _axis.GetProduct(ProductType.FrequencyConverter);
        if (freqConv is not null)
        {
            _readOnlyFrequencyConverterProduct = freqConv;
            _changeObserver.Register(this, _readOnlyFrequencyConverterProduct.DeviceId, _productNotifications);
        }

        IReadOnlyProduct? motor = _axis.GetProduct(ProductType.Motor);
        if (motor is not null)
        {
            _readOnlyMotorProduct = motor;
            _changeObserver.Register(this, _readOnlyMotorProduct.DeviceId, _productNotifications);
        }
    }
    
    private void UnRegisterProducts()
    {
        if (_readOnlyFrequencyConverterProduct is not null)
        {
            _changeObserver.UnRegister(this, _readOnlyFrequencyConverterProduct.DeviceId, _productNotifications);
            _readOnlyFrequencyConverterProduct = null;
        }

        if (_readOnlyMotorProduct is not null)
        {
            _changeObserver.UnRegister(this, _readOnlyMotorProduct.DeviceId, _productNotifications);
            _readOnlyMotorProduct = null;
        }
    }
    
    /// <summary>
    /// Unsubscribes first so that the old device ids do not stay registered when the product
    /// instances change.
    /// </summary>
    private void HandleProductCreationOrRemoval()
    {
        UnRegisterProducts();
        RegisterProducts();
    }
    
    /// <summary>
    /// The converter passed in may be null; in that case nothing is held afterwards, and the extra
    /// currents read as null.
    /// </summary>
    private void HandleConverterCreationOrRemoval()
    {
        UnRegisterFrequencyConverter();    
        RegisterFrequencyConverter(_axis.GetFrequencyConverter());     
    }

    private void RegisterFrequencyConverter(IFrequencyConverter? freqConv)
    {
        if (freqConv is null)
            return;
        
        _frequencyConverter = freqConv;
        _changeObserver.Register(this, _frequencyConverter.Id, _converterNotifications);
    }
    
    private void UnRegisterFrequencyConverter()
    {
        if (_frequencyConverter is null)
            return; 
        
        _changeObserver.UnRegister(this, _frequencyConverter.Id, _converterNotifications);
        _frequencyConverter = null;
    }
    
    /// <summary>
    /// Writes straight to the held converter. Because the converter raises 40008, the resulting
    /// notification fires ExtraCurrentsChanged and InputChanged.
    /// </summary>
    public void SetNumericInputExtraRatedCurrent(NumericInputValue? extraRatedCurrent)
    {
        _frequencyConverter.SetExtraRatedCurrent(extraRatedCurrent);
    }
    
    public void SetNumericInputExtraPeakCurrent(NumericInputValue? extraPeakCurrent)
    {
        _frequencyConverter.SetExtraPeakCurrent(extraPeakCurrent);
    }
    
    #endregion
}
