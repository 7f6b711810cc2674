/*
 * Mirrors one converter's simple-load requirements for the UI. It caches the overload flag and
 * four required values from IConverterSimpleLoadSettings and raises SimpleLoadRequirementsChanged
 * after each refresh. Initialize subscribes under the converter id for one notification id and
 * refreshes at once. Notify refreshes only when a notification for that converter carries that id.
 * The setters forward a changed value to the settings but do not touch the cached properties. The
 * cache therefore changes only when the resulting notification comes back. The settings are
 * dereferenced with `!`, so a null instance throws on Initialize or on any setter that forwards.
 */
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Siemens.Sizer.Significance;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Desktop.Converter.UI.Backend.Common.Controllers;

public class CommonDefineSimpleLoadController : IController, IChangeNotifiable
{
    private readonly string? _converterId;
    private readonly IConverterSimpleLoadSettings? _simpleLoadSettings;

    /// <summary>
    /// The same id is also written directly in HandleConverterChanges; both must change together.
    /// </summary>
    private readonly HashSet<int> _notifications = [40040];
    private readonly IChangeObserver _changeObserver;

    public bool IsOverloadValuesChecked { get; private set; }
    public SZDouble? RequiredRMSCurrent { get; private set; }
    public SZDouble? RequiredMeanPower { get; private set; }
    public SZDouble? RequiredMaxCurrent { get; private set; }
    public SZDouble? RequiredMaxPower { get; private set; }
    public event EventHandler? SimpleLoadRequirementsChanged;

    public CommonDefineSimpleLoadController(string? converterId, IConverterSimpleLoadSettings? simpleLoadSettings, IChangeObserver changeObserver)
    {
        _converterId = converterId;
        _changeObserver = changeObserver;
        _simpleLoadSettings = simpleLoadSettings;
    }

    #region IController

    public void Initialize()
    {
        _changeObserver.Register(this, _converterId, _notifications);
        // Refreshes immediately, so subscribers get the current values before any notification
        // arrives.
        OnSimpleLoadRequirementsChanged(this, EventArgs.Empty);
    }

    public void Deinitialize()
    {
        // Removes only the subscription under this converter id.
        _changeObserver.UnRegister(this, _converterId);
    }

    #endregion IController

    #region IChangeObservable

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        // Only the first container whose ObjectId matches the converter id is considered;
        // containers for other objects are ignored. When none match, null is passed and nothing
        // happens.
        HandleConverterChanges(notifications.FirstOrDefault((OccurredNotifications notificationContainer) => notificationContainer.ObjectId == _converterId));
    }

    #endregion IChangeObservable

    #region Helpers

    private void HandleConverterChanges(OccurredNotifications? occurredNotifications)
    {
        if (occurredNotifications == null)
        {
            return;
        }

        if (occurredNotifications.GetNotificationIds().Contains(40040))
        {
            OnSimpleLoadRequirementsChanged(this, EventArgs.Empty);
        }
    }

    private void OnSimpleLoadRequirementsChanged(object? sender, EventArgs e)
    {
        // All five values are read first, and then a single event is raised.
        IsOverloadValuesChecked = _simpleLoadSettings!.IsOverloadValuesChecked();
        RequiredRMSCurrent = _simpleLoadSettings.GetRequiredRMSCurrent();
        RequiredMeanPower = _simpleLoadSettings.GetRequiredMeanPower();
        RequiredMaxCurrent = _simpleLoadSettings.GetRequiredMaxCurrent();
        RequiredMaxPower = _simpleLoadSettings.GetRequiredMaxPower();

        SimpleLoadRequirementsChanged?.Invoke(this, e);
    }

    public void SetIsOverloadValuesChecked(bool isOverloadValuesChecked)
    {
        // Compares against the cached value, which may lag until the settings' notification has
        // refreshed it.
        if (IsOverloadValuesChecked != isOverloadValuesChecked)
        {
            _simpleLoadSettings!.SetIsOverloadValuesChecked(isOverloadValuesChecked);
        }
    }

    public void SetRequiredRMSCurrent(SZDouble? requiredRMSCurrent)
    {

        // Uses the library's comparison instead of ==, so a value it deems equal to the cached one
        // is not resent.
        if (Compare.Double.IsEqual(RequiredRMSCurrent, requiredRMSCurrent))
        {
            return;
        }

        _simpleLoadSettings!.SetRequiredRMSCurrent(requiredRMSCurrent);
    }

    public void SetRequiredMeanPower(SZDouble? requiredMeanPower)
    {
        if (Compare.Double.IsEqual(RequiredMeanPower, requiredMeanPower))
        {
            return;
        }

        _simpleLoadSettings!.SetRequiredMeanPower(requiredMeanPower);
    }

    public void SetRequiredMaxCurrent(SZDouble? requiredMaxCurrent)
    {
        if (Compare.Double.IsEqual(RequiredMaxCurrent, requiredMaxCurrent))
        {
            return;
        }

        _simpleLoadSettings!.SetRequiredMaxCurrent(requiredMaxCurrent);
    }

    public void SetRequiredMaxPower(SZDouble? requiredMaxPower)
    {
        if (Compare.Double.IsEqual(RequiredMaxPower, requiredMaxPower))
        {
            return;
        }

        _simpleLoadSettings!.SetRequiredMaxPower(requiredMaxPower);
    }

    #endregion Helpers

    #region IChangeObservable

    Type IChangeNotifiable.GetType() => GetType();

    #endregion IChangeObservable
}
