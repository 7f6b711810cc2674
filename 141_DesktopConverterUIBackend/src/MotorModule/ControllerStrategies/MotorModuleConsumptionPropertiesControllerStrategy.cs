/*
 * Collects the 24 V consumption data for one axis's motor module: the motor module itself, its SME
 * consumers, the motor data and a cable consumption provider. The axis, its motor module and the
 * assigned control unit id are looked up once in the constructor. An event manager built from
 * those ids observes changes, and its InputChanged is forwarded as this strategy's InputChanged.
 * Inputs are always reported as valid, and results are only stored, which raises ResultChanged.
 */
using Shared.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.MotorModule.Controllers;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleConsumers;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainServices.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;

public sealed class MotorModuleConsumptionPropertiesControllerStrategy : IMotorModuleConsumptionPropertiesControllerStrategy
{
    /// <summary>
    /// Fixed at construction; the constructor reads its Id, so the axis must have a motor module
    /// when this strategy is created.
    /// </summary>
    private readonly IMotorModule _momoAdapter;
    private readonly string _axisId;
    private readonly IMotorModule24VDataFactory _motorModule24VDataFactory;
    private readonly ICable24VForMomoDataFactory _cable24VForMomoDataFactory;
    private readonly MotorModule24VConsumersEventManager _eventManager;
    private readonly ISizerGlobalization _sizerGlobalization;
    private SearchServiceState _state;
    private GetMotorModuleConsumersResult _result;

    public SearchServiceState State
    {
        get => _state;
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public GetMotorModuleConsumersResult Result
    {
        get => _result;
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public event EventHandler ResultChanged;
    public event EventHandler StateChanged;
    public event EventHandler InputChanged;

    public MotorModuleConsumptionPropertiesControllerStrategy(IChangeObserver changeObserver, string axisId, IProject project,
        IMotorModule24VDataFactory motorModule24VDataFactory, ICable24VForMomoDataFactory cable24VForMomoDataFactory,
        ISizerGlobalization sizerGlobalization)
    {
        _axisId = axisId;
        _motorModule24VDataFactory = motorModule24VDataFactory;
        _cable24VForMomoDataFactory = cable24VForMomoDataFactory;
        _sizerGlobalization = sizerGlobalization;
        var axis = project.GetAxis(_axisId);
        _momoAdapter = axis.GetMotorModule();
        // The event manager gets the motor module id and the control unit id assigned at
        // construction time.
        _eventManager =
            new MotorModule24VConsumersEventManager(_momoAdapter.Id, axis.GetAssignedControlUnitId(),
                changeObserver);
    }

    public GetMotorModuleConsumersInput GetInputData()
    {
        // The SME data is materialized once into a list, so the input holds a fixed snapshot.
        List<Converter24VConsumer> smeData = _motorModule24VDataFactory.CreateSmeConsumerData(_axisId, _momoAdapter.Id).ToList();
        ICable24VConsumptionProviderForMomo cable24VConsumptionProviderForMomo =
            _cable24VForMomoDataFactory.CreateConsumptionProviderForMomo();

        return new GetMotorModuleConsumersInput
        {
            MotorModule = new Converter24VConsumer
            {
                Id = _momoAdapter.Id,
                Name = _sizerGlobalization.GetTranslatedText("Sizer_ID_SpecialMomoProperties_MotorModule", true),
                OrderNumber = _momoAdapter.GetSelectedBaseTypeOrderNumber()
            },
            Smes = smeData,
            MotorData = _motorModule24VDataFactory.GetMotorData(_axisId),
            Cable24VConsumptionProvider = cable24VConsumptionProviderForMomo
        };
    }

    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Valid;
    }

    public void RegisterForEvents()
    {
        // The handler is attached before Register and detached before Unregister, which keeps the
        // subscription and the registration in step.
        _eventManager.InputChanged += OnRelevantInputChanged;
        _eventManager.Register();
    }

    public void UnregisterFromEvents()
    {
        _eventManager.InputChanged -= OnRelevantInputChanged;
        _eventManager.Unregister();
    }

    public void SetSearchServiceProgress(int progress)
    {
    }

    /// <summary>
    /// The result is only stored; nothing is written back to the motor module.
    /// </summary>
    public void SetSearchServiceResult(GetMotorModuleConsumersResult result)
    {
        Result = result;
    }
    
    public void SetSearchServiceState(SearchServiceState state) => State = state;

    /// <summary>
    /// The manager's original sender is passed on rather than this strategy.
    /// </summary>
    private void OnRelevantInputChanged(object sender, EventArgs e) => InputChanged?.Invoke(sender, e);
}
