/*
 * Wraps a single Device as an object fact; the device is set once in the constructor and only the
 * class itself could change it.
 */
using System;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule.Fact;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Migration.Facts;

public class DeviceMigratedFact : IObjectFact<Device>
{
    public DeviceMigratedFact(Device device)
    {
        this.Object = device;
    }

    public Device Object { get; private set; }
}
