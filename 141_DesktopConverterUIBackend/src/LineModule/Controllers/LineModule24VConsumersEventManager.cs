/*
 * Turns change notifications for one device into one parameterless InputChanged event. Register
 * subscribes this object with the change observer for five notification kinds under the given
 * device id. Each Notify call raises InputChanged once without looking at which notifications
 * occurred. Unregister removes all of this object's subscriptions.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers;

public sealed class LineModule24VConsumersEventManager(string deviceId, IChangeObserver changeObserver) : IChangeNotifiable
{
    private readonly string _deviceId = deviceId;
    private readonly IChangeObserver _changeObserver = changeObserver;
    public event EventHandler InputChanged;

    private readonly HashSet<int> _converterNotifications =
    [
        (int)LineModuleNotifications.LineModule24VConsumersInputChanged,
        (int)LineModuleNotifications.LineModuleVariantChanged,
        (int)LineModuleNotifications.LineModuleAccessoriesChanged,
        (int)LineModuleNotifications.LineModuleTightenMainScrewAngleChanged,
        (int)LineModuleNotifications.DeviceUpdated
    ];

    public void Register()
    {
        _changeObserver.Register(this, _deviceId, _converterNotifications);
    }

    public void Unregister()
    {
        _changeObserver.UnRegisterAll(this);
    }

    /// <summary>
    /// The notification set is ignored, so listeners must re-read whatever state they need.
    /// </summary>
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        InputChanged?.Invoke(this, EventArgs.Empty);
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
