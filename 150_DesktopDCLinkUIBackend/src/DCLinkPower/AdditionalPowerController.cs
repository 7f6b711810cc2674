/*
 * Mirrors a DC link's additional power list, its "consider additional powers" flag and its
 * calculated additional power sums for the UI, and raises an event when each is refreshed.
 * Initialize registers with the change observer for three notification ids on this DC link and
 * pulls all three values once. After that, Notify pulls again only the values whose id occurred.
 * Writes go straight to the DC link, and the local properties change only when a refresh runs.
 * Deinitialize drops every registration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.DCLink.DomainModel;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.UnitHandling.Interfaces;
using Double = Siemens.Sizer.Significance.Compare.Double;

namespace Desktop.DCLink.UI.Backend.DCLinkPower;

public class AdditionalPowerController : IAdditionalPowerController, IController, IChangeNotifiable
{
    private readonly IChangeObserver _changeObserver;
    private readonly IDCLink _dcLink;

    public event EventHandler AdditionalPowersChanged;

    public event EventHandler ShouldConsiderAdditionalPowersChanged;

    public event EventHandler AdditionalPowerSumChanged;

    public List<AdditionalPower> AdditionalPowers
    {
        get;
        private set;
    }

    public CalculatedPowerValues CalculatedPowerValues
    {
        get;
        private set;
    }

    public bool ShouldConsiderAdditionalPowers
    {
        get;
        private set;
    }

    public IUnitConverter UnitConverter
    {
        get;
    }

    /// <summary>
    /// Nothing is registered or loaded here, so Initialize must run before the properties hold
    /// data.
    /// </summary>
    public AdditionalPowerController(IChangeObserver changeObserver, IDCLink dcLink, IUnitConverter unitConverter)
    {
        _changeObserver = changeObserver;
        _dcLink = dcLink;
        UnitConverter = unitConverter;
    }

    public void Initialize()
    {
        // Notify reacts to exactly these three ids, so a new id has to be added both here and
        // there.
        _changeObserver.Register(this, _dcLink.Id, new HashSet<int>
        {
            80026,
            80027,
            80018
        });
        // SaveAdditionalPowers compares against AdditionalPowers, which stays null until this
        // initial pull, so Initialize must come before any save.
        OnDcLinkShouldConsiderAdditionalPowersChanged(this, EventArgs.Empty);
        OnDcLinkAdditionalPowersChanged(this, EventArgs.Empty);
        OnDcLinkPowerSuitabilityValidationStateChanged(this, EventArgs.Empty);
    }

    public void Deinitialize()
    {
        _changeObserver.UnRegisterAll(this);
    }

    private void OnDcLinkPowerSuitabilityValidationStateChanged(object sender, EventArgs e)
    {
        // Sums are taken only while the suitability check is Done. Otherwise the last values
        // are kept.
        if (_dcLink.GetValidationStateForDcLinkPowerSuitability() == ValidationState.Done)
        {
            UpdateVM();
        }
    }

    private void UpdateVM()
    {
        CalculatedPowerValues dcLinkPowerSuitabilityValues = _dcLink.GetDcLinkPowerSuitabilityValues();
        // The sum event is raised only when at least one of the two sums differs by
        // Double.IsEqual, so identical recalculations stay silent. A null result keeps the
        // previous values.
        if (dcLinkPowerSuitabilityValues == null || (Double.IsEqual(dcLinkPowerSuitabilityValues.AdditionalMaxPower, CalculatedPowerValues?.AdditionalMaxPower) && Double.IsEqual(dcLinkPowerSuitabilityValues.AdditionalContinuousPower, CalculatedPowerValues?.AdditionalContinuousPower)))
        {
            return;
        }

        CalculatedPowerValues = dcLinkPowerSuitabilityValues;
        EventHandler eventHandler = AdditionalPowerSumChanged;
        if (eventHandler != null)
        {
            eventHandler(this, EventArgs.Empty);
        }
    }

    public void SetShouldConsiderAdditionalPowers(bool shouldConsiderAdditionalPowers)
    {
        // ShouldConsiderAdditionalPowers is not set here; it changes only when a later refresh
        // reads the status back from the DC link.
        _dcLink.SetShouldConsiderAdditionalPowersCheckStatus(shouldConsiderAdditionalPowers);
    }

    private void OnDcLinkShouldConsiderAdditionalPowersChanged(object sender, EventArgs e)
    {
        RefreshShouldConsiderAdditionalPowers();
    }

    private void RefreshShouldConsiderAdditionalPowers()
    {
        ShouldConsiderAdditionalPowers = _dcLink.GetShouldConsiderAdditionalPowersCheckStatus();
        // Unlike AdditionalPowerSumChanged, this event fires on every refresh even when the flag
        // is unchanged.
        this.ShouldConsiderAdditionalPowersChanged?.Invoke(this, EventArgs.Empty);
    }

    private void OnDcLinkAdditionalPowersChanged(object sender, EventArgs e)
    {
        RefreshAdditionalPowers();
    }

    private void RefreshAdditionalPowers()
    {
        AdditionalPowers = _dcLink.GetAdditionalPowers();
        // This fires on every refresh, whether or not the list content changed.
        this.AdditionalPowersChanged?.Invoke(this, EventArgs.Empty);
    }

    public void SaveAdditionalPowers(List<AdditionalPower> additionalPowers)
    {
        // SequenceEqual compares elements in order using their own equality, so the same items
        // reordered still count as a change and are written, while an identical list skips the
        // write.
        if (!additionalPowers.SequenceEqual(AdditionalPowers))
        {
            _dcLink.SetAdditionalPowers(additionalPowers);
        }
    }

    /// <summary>
    /// Each id is tested on its own, so one batch can trigger up to three refreshes, in the order
    /// list, flag, sums. Repeats of one id still trigger a single refresh.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        if (notifications.Any((OccurredNotifications x) => x.GetNotifications().Any((Notification y) => y.NotificationId == 80026)))
        {
            OnDcLinkAdditionalPowersChanged(this, EventArgs.Empty);
        }

        if (notifications.Any((OccurredNotifications x) => x.GetNotifications().Any((Notification y) => y.NotificationId == 80027)))
        {
            OnDcLinkShouldConsiderAdditionalPowersChanged(this, EventArgs.Empty);
        }

        if (notifications.Any((OccurredNotifications x) => x.GetNotifications().Any((Notification y) => y.NotificationId == 80018)))
        {
            OnDcLinkPowerSuitabilityValidationStateChanged(this, EventArgs.Empty);
        }
    }

    Type IChangeNotifiable.GetType()
    {
        // This calls Object.GetType and not itself, because the explicit interface member is
        // reachable only through an IChangeNotifiable reference.
        return GetType();
    }
}
