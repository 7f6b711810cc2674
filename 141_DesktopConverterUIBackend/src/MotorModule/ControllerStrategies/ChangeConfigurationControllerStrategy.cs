/*
 * Tracks the option and option value the user changed, builds a change-configuration input from
 * the axis's motor module, and writes the configuration of each non-null result back into that
 * motor module. RaiseSelectionChanged stores the selection and raises InputChanged, so listeners
 * can re-check GetStateOfInputs and request GetInputData. The Result and State setters raise their
 * events. After UnregisterFromEvents the motor module reference is null: inputs become not valid
 * and results are no longer saved.
 */
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Converter.UI.Backend.MotorModule.ControllerStrategies;

public class ChangeConfigurationControllerStrategy : IChangeConfigurationControllerStrategy
{
    private readonly IAxis _axis;
    private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
    private readonly CultureInfo _culture;
    /// <summary>
    /// Set in the constructor and refreshed by RegisterForEvents. A null value makes the inputs not
    /// valid and stops SetSearchServiceResult from saving.
    /// </summary>
    private IMotorModule _motorModule;
    private ChangeConfigurationResult _result;
    private SearchServiceState _state;
    /// <summary>
    /// Both start as null and are set only by RaiseSelectionChanged, so inputs stay not valid until
    /// the first selection arrives.
    /// </summary>
    private IOption _option;
    private IOptionValue _optionValue;

    public event EventHandler StateChanged;
    public event EventHandler ResultChanged;
    public event EventHandler InputChanged;

    public ChangeConfigurationResult Result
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

    public ChangeConfigurationControllerStrategy(IAxis axis, IConfigInputBuilderFactory configInputBuilderFactory,
        CultureInfo culture)
    {
        _axis = axis;
        _motorModule = axis.GetMotorModule();
        _configInputBuilderFactory = configInputBuilderFactory;
        _culture = culture;
    }

    public void RegisterForEvents()
    {
        // If the axis now returns no motor module, the earlier reference is kept rather than
        // cleared.
        IMotorModule motorModule = _axis.GetMotorModule();
        if (motorModule != null)
        {
            _motorModule = motorModule;
        }
    }

    public void UnregisterFromEvents()
    {
        _motorModule = null;
    }

    public ChangeConfigurationInput GetInputData()
    {
        // The builder may produce no config input; the null-conditional access then passes a null
        // context and null order numbers into the input.
        ConfigInput configInput = _configInputBuilderFactory.GetMotorModuleInputBuilder(_axis.Id, null, _culture)
            .CreateConfigInput();
        return new ChangeConfigurationInput(configInput?.ConfigContext, configInput?.OrderNumbers, _culture, _option,
            _optionValue);
    }


    public ValidationState GetStateOfInputs()
    {
        // For example, an option whose RenderType is None is valid with a null option value, while
        // any other render type also needs a value.
        return _motorModule != null && _option != null &&
               (_option.RenderType == RenderTypes.None || _optionValue != null)
            ? ValidationState.Valid
            : ValidationState.NotValid;
    }

    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    public void SetSearchServiceProgress(int progress)
    {
    }

    public void SetSearchServiceResult(ChangeConfigurationResult result)
    {
        // Result is assigned first, so ResultChanged fires even when the result is null or nothing
        // can be saved.
        Result = result;
        if (_motorModule != null && result != null)
        {
            _motorModule.SaveConfiguration(result.Configuration);
        }
    }

    public void RaiseSelectionChanged(IOption affectedOption, IOptionValue changedOption)
    {
        // No validation is done here; null values are stored as given and make the next state
        // check not valid.
        _option = affectedOption;
        _optionValue = changedOption;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
