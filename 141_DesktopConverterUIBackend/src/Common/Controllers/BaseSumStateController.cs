/*
 * Holds the SumStateInformations for a converter device and raises SumStateInformationChanged on
 * each assignment. Attaching a device only stores it; nothing is registered with ChangeObserver
 * here. Notify calls an update method that is empty in this class. A derived class therefore has
 * to supply both the subscriptions and the recomputation.
 */
using Desktop.Converter.UI.Backend.Common.Models;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Desktop.Converter.UI.Backend.Common.Controllers;

public class BaseSumStateController : IController, IChangeNotifiable
{
    private SumStateInformations _sumStateInformation;

    protected IChangeObserver ChangeObserver { get; }
    protected IReadOnlyAxis Axis { get; }

    protected IReadOnlyBaseConverter? Device { get; set; }
    /// <summary>
    /// Null whenever no device is attached.
    /// </summary>
    public string? DeviceId => Device?.Id;

    public BaseSumStateController(IChangeObserver changeObserver, IReadOnlyAxis axis)
    {
        ChangeObserver = changeObserver;
        Axis = axis;
        // Starting state: Unknown result with a freshly built dimensioning status.
        _sumStateInformation = new SumStateInformations(ValidationResult.Unknown, new FreqConvDimensioningStatus());
    }

    public event EventHandler? SumStateInformationChanged;

    #region IController

    /// <summary>
    /// Drops any subscriptions a derived class made; this class registers none itself.
    /// </summary>
    public virtual void Deinitialize()
    {
        ChangeObserver.UnRegisterAll(this);
    }

    public virtual void Initialize()
    {
    }

    #endregion IController

    public SumStateInformations SumStateInformation
    {
        get => _sumStateInformation;
        // Assignable within the assembly; the event fires on every assignment, even an unchanged
        // value.
        internal set
        {
            _sumStateInformation = value;
            SumStateInformationChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Empty here, so notifications change nothing unless a derived class overrides this.
    /// </summary>
    protected virtual void UpdateCompleteSumStateInformation()
    {
    }

    #region Helpers

    /// <summary>
    /// Only replaces Device. Passing null leaves it null, because UnRegisterFromDeviceEvents has
    /// already cleared it.
    /// </summary>
    protected void RegisterForDeviceEvents(IReadOnlyBaseConverter? device)
    {
        UnRegisterFromDeviceEvents();
        if (device != null)
        {
            Device = device;
        }
    }

    protected void UnRegisterFromDeviceEvents()
    {
        Device = null;
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        UpdateCompleteSumStateInformation();
    }

    #endregion Helpers

    #region IChangeObservable

    Type IChangeNotifiable.GetType() => GetType();

    #endregion IChangeObservable
}
