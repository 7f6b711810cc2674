/*
 * Applies a chosen base type to an axis's motor module in two steps. SetBaseTypeSolution stores
 * the data and starts a configuration calculation through the start strategy. When that result
 * arrives, the handler writes the base type and the configuration into the motor module, using a
 * separate call for assigned double motor modules. Separately, a state machine runs the motor
 * module details service through SelectedBasetypeControllerStrategy. Its first result replaces the
 * stored base type data if it has an order number, then the handler unsubscribes and shuts the
 * state machine down, so this runs only once.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Converter.ApplicationServices.Common;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModuleDetails;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Converter.UI.Backend.MotorModule.Controllers;

public class SetBaseTypeController : IController
{
    /// <summary>
    /// Set when the data being replaced already had an assigned device id, and cleared after the
    /// next start-configuration result is applied.
    /// </summary>
    private bool _isReassigned;
    /// <summary>
    /// Read by the start-configuration handler as MotorModuleBaseTypeData; it can be replaced by
    /// either SetBaseTypeSolution or the details result.
    /// </summary>
    private BaseBaseTypeData _baseTypeData;
    private readonly IMotorModule _motorModule;

    private readonly StartConfigurationControllerStrategy _startConfigurationControllerStrategy;
    private readonly SelectedBasetypeControllerStrategy _selectedBasetypeControllerStrategy;

    private readonly ControllerStateMachine<IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>,
        GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> _controllerStateMachine;

    public SetBaseTypeController(IChangeObserver changeObserver, IAxis axis,
        StartConfigurationControllerStrategy startConfigurationControllerStrategy,
        IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult> getMotorModuleDetails,
        IReadOnlyProject project, IMotorModuleInputFactory inputFactory, ISizerLogger logger)
    {
        // With a null axis, _motorModule stays null and the later motor module calls are skipped
        // through the null-conditional operator.
        _motorModule = axis?.GetMotorModule();
        _startConfigurationControllerStrategy = startConfigurationControllerStrategy;
        _selectedBasetypeControllerStrategy =
            new SelectedBasetypeControllerStrategy(changeObserver, axis, project, inputFactory);
        _controllerStateMachine =
            new ControllerStateMachine<IServiceBase<GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>,
                GetMotorModuleDetailsInput, GetMotorModuleDetailsResult>(getMotorModuleDetails,
                _selectedBasetypeControllerStrategy, logger);
        _isReassigned = false;
    }

    public void Initialize()
    {
        _startConfigurationControllerStrategy.ResultChanged += OnStartConfigurationControllerStrategyResultChanged;
        _selectedBasetypeControllerStrategy.ResultChanged += OnSelectedBasetypeControllerStrategyResultChanged;
        // Both handlers are attached before the state machine starts, so the first details result
        // is caught.
        _controllerStateMachine.Initialize();
    }

    public void Deinitialize()
    {
        // Only the start-configuration handler is detached here.
        _startConfigurationControllerStrategy.ResultChanged -= OnStartConfigurationControllerStrategyResultChanged;
    }

    public void SetBaseTypeSolution(BaseBaseTypeData baseTypeData)
    {
        if (baseTypeData == null)
        {
            throw new ArgumentNullException(nameof(baseTypeData));
        }

        // This checks the previous data before it is overwritten. On a first call _baseTypeData is
        // null, so the flag stays false; if the earlier data has an assigned device id, the flag
        // becomes true.
        if (!string.IsNullOrEmpty(((MotorModuleBaseTypeData)_baseTypeData)?.AssignedDeviceId))
        {
            _isReassigned = true;
        }

        _baseTypeData = baseTypeData;
        _startConfigurationControllerStrategy.StartCalc(baseTypeData);
    }

    private void OnSelectedBasetypeControllerStrategyResultChanged(object sender, EventArgs e)
    {
        if (sender is SelectedBasetypeControllerStrategy result)
        {
            // A result with an empty order number keeps the current data, but the teardown below
            // still runs.
            if (!string.IsNullOrEmpty(result.Result.OrderNumber))
            {
                _baseTypeData = result.Result.BaseTypeData;
            }

            // Detaching and deinitializing make the details lookup a one-time step.
            _selectedBasetypeControllerStrategy.ResultChanged -= OnSelectedBasetypeControllerStrategyResultChanged;
            _controllerStateMachine.Deinitialize();
        }
    }

    private void OnStartConfigurationControllerStrategyResultChanged(object sender, EventArgs e)
    {
        if (sender is StartConfigurationControllerStrategy model)
        {
            // This uses whatever data is stored when the result arrives, which may be the details
            // result rather than the data given to SetBaseTypeSolution.
            var momoBaseData = (MotorModuleBaseTypeData)_baseTypeData;

            if (momoBaseData.IsAssignedDoubleMotorModule)
            {
                // If StartConfigurationResult is null, a null configuration is passed.
                _motorModule?.SetSelectedBaseTypeAndOptionsWithoutPrimaryArticle(momoBaseData,
                    model.StartConfigurationResult?.Configuration, _isReassigned);
            }
            else
            {
                _motorModule?.SetSelectedBaseTypeAndOptions(momoBaseData, model.StartConfigurationResult?.Configuration,
                    _isReassigned);
            }

            // Reset, so only the next applied result is treated as a reassignment.
            _isReassigned = false;
        }
    }
}
