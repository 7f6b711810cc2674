/*
 * Shows the power suitability state of one DC link to the UI. Initialize registers with the change
 * observer for this link and notification 80018, then refreshes once. Every Notify refreshes
 * again, whatever notifications it receives. A refresh reads the link's validation state and
 * updates the values and the busy flag. It then raises DcLinkPowerSuitabilityStateChanged.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.DomainModel;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.DCLink.UI.Backend.DCLinkPower;

public class PowerSuitabilityController : IController, IPowerSuitability, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly IDCLink _dcLink;

    public event EventHandler DcLinkPowerSuitabilityStateChanged;
    public CalculatedPowerValues DcLinkPowerSuitabilityValues { get; private set; }
    public CalculatedPowerValuesValidation DcLinkPowerSuitabilityValuesValidation { get; private set; }
    public bool DcLinkPowerSuitabilityBusyIndicatorVisible { get; private set; }
    public PowerSuitabilityController(IChangeObserver changeObserver, IProject project, string dcLinkId)
    {
        _changeObserver = changeObserver;
        // A null project gives a null link, and Initialize then throws when it reads the link's
        // Id.
        _dcLink = project?.GetDCLinkById(dcLinkId);
        DcLinkPowerSuitabilityBusyIndicatorVisible = false;
    }

    public void Initialize()
    {
        _changeObserver.Register(this, _dcLink.Id, new HashSet<int> { 80018 });
        // This first refresh makes the properties reflect the current state before any
        // notification arrives.
        OnDcLinkPowerSuitabilityValidationStateChanged();
    }

    public void Deinitialize()
    {
        _changeObserver.UnRegisterAll(this);
    }

    internal void OnDcLinkPowerSuitabilityValidationStateChanged()
    {
        var validationState = _dcLink.GetValidationStateForDcLinkPowerSuitability();
        // When validation is Done, the busy indicator is hidden and both values are read. When it
        // is Pending, the indicator is shown and the old values are kept. Any other state leaves
        // all properties unchanged.
        if (validationState == ValidationState.Done)
        {
            DcLinkPowerSuitabilityBusyIndicatorVisible = false;
            DcLinkPowerSuitabilityValues = _dcLink.GetDcLinkPowerSuitabilityValues();
            DcLinkPowerSuitabilityValuesValidation = _dcLink.GetDcLinkPowerSuitabilityValuesValidation();
        }
        else if (validationState == ValidationState.Pending)
        {
            DcLinkPowerSuitabilityBusyIndicatorVisible = true;
        }

        // Raised on every refresh, even when no property changed.
        DcLinkPowerSuitabilityStateChanged?.Invoke(this, EventArgs.Empty);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        OnDcLinkPowerSuitabilityValidationStateChanged();
    }
}
