/*
 * Supplies the power suitability validation of one DC link with its input and stores the outcome
 * on that link. GetInputData builds full input from connected converter data and the link's power
 * settings only when the link's power data result is Unknown or Ok. Any other result yields an
 * input with null converter data, empty lists and a false flag. Readiness depends only on the
 * link's power data validation state. The strategy registers on the link's own id for six
 * notification codes given as numeric literals. Any notification it receives raises InputChanged
 * without looking at what changed.
 */
using Desktop.Common.Infrastructure.Broker;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.ApplicationServices.VS_ValidateDcLinkPowerSuitability;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.Infrastructure.Broker.ValidateDcLinkPowerSuitabilityBroker;

public class ValidateDcLinkPowerSuitabilityBrokerStrategy
    (
        IChangeObserver changeObserver,
        IReadOnlyProject project,
        IDCLink dcLink,
        IConverterForDcLinkFactory converterDataForDcLinkFactory
    ) : IBrokerStrategy<ValidateDcLinkPowerSuitabilityInput, ValidateDcLinkPowerSuitabilityResult>, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver = changeObserver;
    private readonly IReadOnlyProject _project = project;
    private readonly IDCLink _dcLink = dcLink;
    private readonly IConverterForDcLinkFactory _converterDataForDcLinkFactory = converterDataForDcLinkFactory;

    public event EventHandler? InputChanged; // should be fired, when there was changed data

    #region Methods from IBrokerStrategy
    public ValidateDcLinkPowerSuitabilityInput GetInputData()
    {
        var validationResult = _dcLink.GetValidationResultForPowerData();

        // A power data result other than Unknown or Ok, for example an error, leads to the empty
        // input below instead of real data.
        if (validationResult == ValidationResult.Unknown ||
            validationResult == ValidationResult.Ok)
        {
            var converterDataForDClink =
                _converterDataForDcLinkFactory.GetConverterDataConnectedToDcLink(_dcLink.Id);
            return new ValidateDcLinkPowerSuitabilityInput(
                converterDataForDClink,
                _dcLink.GetCalculatedPowerData(),
                _dcLink.GetDCLinkContinuousPowerSelection(),
                _dcLink.GetDCLinkMaxPowerSelection(),
                _dcLink.GetPowerGroups(),
                _dcLink.GetShouldConsiderAdditionalPowersCheckStatus(),
                _dcLink.GetAdditionalPowers()
            );
        }
        
        // The empty input has null converter data, empty lists for power data, both selections,
        // power groups and additional powers, and false for the additional-powers check.
        return new ValidateDcLinkPowerSuitabilityInput(
            null,
            new List<Shared.DCLink.DomainModel.PowerData>(),
            new List<string>(),
            new List<string>(),
            new List<Shared.DCLink.DomainModel.PowerGroupInfo>(),
            false,
            new List<Shared.DCLink.DomainModel.AdditionalPower>()
        );
    }

    /// <summary>
    /// Unlike the capacitance strategy, this depends on no other validation and returns the power
    /// data state directly.
    /// </summary>
    public ValidationState GetStateOfInputs()
    {
        return _dcLink.GetValidationStateForPowerData();
    }

    public bool IsCalculationNecessary()
    {
        // The field is set once from the constructor, so this is true whenever a DC link was
        // passed in.
        return _dcLink != null!;
    }
    #endregion
    
    #region Methods to Subscribe and Unsubscribe for EventHandling
    public void RegisterForEvents()
    {
        // Registration is made on the link id itself; modules connected to the link are not
        // registered separately here.
        _changeObserver.Register(this, _dcLink.Id, [
            80004,
            80010,
            80011,
            80025,
            80027,
            80026
        ]);
    }
    public void UnregisterFromEvents()
    {
        // Removes every registration this strategy made with the observer.
        _changeObserver.UnRegisterAll(this);
    }
    #endregion
    #region Methods to access Sizer
    public void SetValidationResult(ValidateDcLinkPowerSuitabilityResult result)
    {
        // The whole result is stored on the link as it is, with no combining step like the one
        // used for capacitance.
        _dcLink.SetPowerSuitabilityValidationResult(result);
    }
    public void DeleteValidationResult()
    {
        _dcLink.DeleteValidationResultForDcLinkPowerSuitability();
    }
    public void DeleteValidationState()
    {
        _dcLink.DeleteValidationStateForDcLinkPowerSuitability();
    }
    public void SetValidationState(ValidationState validationState)
    {
        _dcLink.SetValidationStateForDcLinkPowerSuitability(validationState);
    }
    #endregion
    
    #region Notify

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // The notification set is not examined, so every delivered notification counts as an input
        // change.
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
    #endregion
}
