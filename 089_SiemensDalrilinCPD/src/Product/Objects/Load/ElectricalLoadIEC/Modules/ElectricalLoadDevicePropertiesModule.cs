/*
 * Shows the electrical load device-properties module for any non-null device, but supplies no view
 * model for it.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Product.Objects.Load.Modules;
using System.ComponentModel;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Modules;

public class ElectricalLoadDevicePropertiesModule : ElectricalLoadDevicePropertiesModuleBase
{
    public static ElectricalLoadDevicePropertiesModule ReferenceInstance { get; } = new ElectricalLoadDevicePropertiesModule();

    public override bool IsVisible(IReadOnlyDevice device)
    {
        // Visibility depends only on whether a device was passed, not on its type or state.
        return device != null;
    }

    public override INotifyPropertyChanged OnShow(IReadOnlyDevice device)
    {
        return null;
    }
}
