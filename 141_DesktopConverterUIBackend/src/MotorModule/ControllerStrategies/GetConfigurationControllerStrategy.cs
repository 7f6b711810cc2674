/*
 * Builds the get-configuration input for the axis's motor module with the use case Other and
 * reports it as always valid. While registered, it raises InputChanged for every notification it
 * receives, whatever its content. Registration covers a notification on the axis and, if the axis
 * has a motor module at that moment, three converter notifications on the motor module's id. The
 * Result and State setters raise their events, and UnregisterFromEvents removes every registration
 * at once.
 */
using System.Globalization;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.General.ConfigurationCommons.Enums;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;

namespace Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;

public class GetConfigurationControllerStrategy : IGetConfigurationControllerStrategy, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly IAxis _axis;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly CultureInfo _culture;
    /// <summary>
    /// Read only in RegisterForEvents, where its id is used for the converter registration.
    /// </summary>
    private IMotorModule _motorModule;
    private GetConfigurationResult _result;
    private SearchServiceState _state;

    public event EventHandler StateChanged;
    public event EventHandler ResultChanged;
    public event EventHandler InputChanged;

    public GetConfigurationResult Result
    {
        get => _result;
        private set
        {
            _result = value;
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

    /// <summary>
    /// Observed on the axis id.
    /// </summary>
    private readonly HashSet<int> _portfolioNotifications = new() { (int)AxisNotifications.IsDcLinkMomoValid };

    /// <summary>
    /// Observed on the motor module id, only when a motor module exists at registration.
    /// </summary>
    private readonly HashSet<int> _converterNotifications = new()
        { (int)ConverterNotifications.ReloadRequested, (int)ConverterNotifications.ConfigValid, (int)ConverterNotifications.PsuStateChanged };

    public GetConfigurationControllerStrategy(IChangeObserver changeObserver,
        IAxis axis, IConfigInputBuilderFactory configInputBuilderFactory, CultureInfo culture)
    {
        _changeObserver = changeObserver;
        _axis = axis;
        _configInputBuilderFactory = configInputBuilderFactory;
        _culture = culture;
    }

    public void RegisterForEvents()
    {
        // The axis registration happens even when no motor module exists.
        _changeObserver.Register(this, _axis.Id, _portfolioNotifications);
        _motorModule = _axis.GetMotorModule();
        if (_motorModule != null)
        {
            _changeObserver.Register(this, _motorModule.Id, _converterNotifications);
        }
    }

    public void UnregisterFromEvents()
    {
        // UnRegisterAll removes both the axis and the motor module registrations.
        _changeObserver.UnRegisterAll(this);
    }

    public GetConfigurationInput GetInputData()
    {
        // The builder itself is passed, not a built config input; null is passed as its second
        // argument.
        return new GetConfigurationInput(_configInputBuilderFactory.GetMotorModuleInputBuilder(_axis.Id, null, _culture),
            ConfigurationUseCase.Other);
    }

    public ValidationState GetStateOfInputs()
    {
        // Always valid, so the input state never blocks a service run.
        return ValidationState.Valid;
    }

    public void SetSearchServiceState(SearchServiceState state) => State = state;

    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(GetConfigurationResult result) => Result = result;

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The notification contents are ignored; listeners respond by requesting fresh input data.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Explicit interface implementation that forwards to the object's own runtime type.
    /// </summary>
    Type IChangeNotifiable.GetType() => GetType();
}
