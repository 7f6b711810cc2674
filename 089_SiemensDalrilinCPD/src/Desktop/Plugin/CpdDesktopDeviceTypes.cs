/*
 * Lists the device types the desktop plugin offers, each built around module reference instances,
 * and hides the base class's list with its own. Because the method is an iterator, its device
 * types are produced lazily while the caller enumerates.
 */
#nullable enable
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories;
using Siemens.Dalrilin.CPD.Product.Objects.Accessories.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.HybridStarter;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadUl.Modules;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin;

internal class CpdDesktopDeviceTypes : Product.CpdDeviceTypes
{
    /// <summary>
    /// Declared with new rather than override, so a caller holding a Product.CpdDeviceTypes
    /// reference runs the base version, not this list.
    /// </summary>
    public new IEnumerable<Cyravex.Plugin.PluginDeviceType> GetSupportedDeviceTypes()
    {
        // The objects created here with new are constructed again on every enumeration, so two
        // passes give distinct instances.
        yield return new ElectricalLoadIecDeviceType(
            ElectricalLoadDevicePropertiesModule.ReferenceInstance,
            ElectricalLoadIecConfigureModule.ReferenceInstance);
        // Unlike the IEC load above, the UL load receives a freshly constructed properties module
        // rather than the shared ReferenceInstance.
        yield return new ElectricalLoadUlDeviceType(
            new ElectricalLoadDevicePropertiesModule(),
            ElectricalLoadUlConfigureModule.ReferenceInstance);
        yield return new AccessoriesDeviceType(
            AccessoriesDevicePropertiesModule.ReferenceInstance,
            AccessoriesConfigureModule.ReferenceInstance,
            AccessoriesArticleOverviewModule.ReferenceInstance);
        // These two come from inherited members instead of being constructed here.
        yield return MainSwitch3VA;
        yield return MainSwitch3LD;
        yield return new FuseIecDeviceType(
            FuseIecConfigureModule.ReferenceInstance,
            FuseIecArticleOverviewModule.ReferenceInstance,
            FuseIecPropertiesModuleBase.ReferenceInstance);
        yield return new HybridStarterNavigationDeviceType(HybridStarterNavigationModule.ReferenceInstance);
    }
}
