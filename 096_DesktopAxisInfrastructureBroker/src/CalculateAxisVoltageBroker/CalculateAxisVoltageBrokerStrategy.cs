/*
 * Adapts one axis's portfolio settings to the voltage-calculation broker. GetInputData reads five
 * portfolio values into the calculation input. SetValidationResult writes the three calculated
 * voltages back and marks the result Ok. The state and delete methods forward to the matching
 * portfolio-settings calls. The strategy listens for one notification id on the axis, and any
 * delivery raises InputChanged.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.ApplicationServices.VS_CalculateAxisVoltage;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Desktop.Axis.Infrastructure.Broker.CalculateAxisVoltageBroker;

public class CalculateAxisVoltageBrokerStrategy : IBrokerStrategy<CalculateAxisVoltageInput, CalculateAxisVoltageResult>, IChangeNotifiable
{
    private readonly IAxis _axis;
    private readonly IChangeObserver _changeObserver;
    /// <summary>
    /// The only id this strategy registers for, and it is registered under the axis id.
    /// </summary>
    private readonly HashSet<int> _notifications 
        = new()
        {
            20112
        };

    public CalculateAxisVoltageBrokerStrategy(IAxis axis, IChangeObserver changeObserver)
    {
        _axis = axis;
        _changeObserver = changeObserver;
    }

    public event EventHandler InputChanged;

    public void RegisterForEvents()
    {
        // Keyed by the axis id, the same key UnregisterFromEvents removes, so the two calls pair
        // up.
        _changeObserver.Register(this, _axis.Id, _notifications);
    }

    public void UnregisterFromEvents()
    {
        _changeObserver.UnRegister(this, _axis.Id);
    }

    /// <summary>
    /// The notification set is not inspected, so any delivery for this registration raises
    /// InputChanged.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    public CalculateAxisVoltageInput GetInputData()
    {
        // Portfolio settings are fetched again for each value rather than held in a local.
        var supplySystemVoltage = _axis.GetPortfolioSettings().GetStandardVoltageOfSupplySystem();
        var permanentlyDivergentSupplyVoltage = _axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage();

        var almRegulationMode = _axis.GetPortfolioSettings().GetAlmRegulationMode();
        var portfolioLineModule = _axis.GetPortfolioSettings().GetPortfolioLineModule();
        var shortTermFluctationPercent = _axis.GetPortfolioSettings().GetShortTermFluctationPercent();
        return new CalculateAxisVoltageInput(supplySystemVoltage.Value,
                                                    permanentlyDivergentSupplyVoltage.Value,
                                                    almRegulationMode,
                                                    portfolioLineModule,
                                                    shortTermFluctationPercent);
    }

    /// <summary>
    /// Always reports Done, so the state of the inputs never holds the calculation back.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        return ValidationState.Done;
    }

    public bool IsCalculationNecessary()
    {
        // _axis is assigned only in the constructor, so this answer is fixed for the life of the
        // strategy.
        return _axis is not null;
    }

    public void DeleteValidationState()
    {
        _axis.GetPortfolioSettings().DeleteValidationStateForCalculatedVlotages();
    }

    public void SetValidationResult(CalculateAxisVoltageResult result)
    {
        // The voltages are stored first and the result is then flagged Ok unconditionally; the
        // result values are not checked here.
        _axis.GetPortfolioSettings().SetCalculatedVoltages(result.CalculatedDcLinkVoltage, result.CalculatedFlutctVoltage, result.CalculatedFluctDcLinkVoltage);
        _axis.GetPortfolioSettings().SetValidationResultForCalculatedVoltages(ValidationResult.Ok);
    }

    public void SetValidationState(ValidationState validationState)
    {
        _axis.GetPortfolioSettings().SetValidationStateForCalculatedVoltages(validationState);
    }

    public void DeleteValidationResult()
    {
        _axis.GetPortfolioSettings().DeleteValidationResultForCalculatedVoltages();
    }

    /// <summary>
    /// The call resolves to object.GetType, because an explicit interface member cannot be reached
    /// by its simple name, so this does not recurse.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
