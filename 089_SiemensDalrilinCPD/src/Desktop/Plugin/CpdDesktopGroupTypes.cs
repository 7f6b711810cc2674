/*
 * Supplies the desktop plugin's extensible group types. The constructor fills the group type
 * members inherited from Product.CpdGroupTypes, building each from module reference instances.
 * GetSupportedExtensibleGroupTypes then yields those stored members in a fixed order instead of
 * creating new objects. Because that method is declared with new, callers see this list only when
 * they hold the object through the CpdDesktopGroupTypes type.
 */
using System.Collections.Generic;
using Siemens.Dalrilin.CPD.Product.Objects.FeederBase.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed;
using Siemens.Dalrilin.CPD.Product.Objects.Infeed.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.FeederIec.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.FeederUl;
using Siemens.Dalrilin.CPD.Product.Objects.FeederUl.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroup.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.LoadGroupCb.Modules;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch;
using Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Modules;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin;

internal class CpdDesktopGroupTypes : Product.CpdGroupTypes
{
    /// <summary>
    /// Yields the nine values the constructor stored, in this fixed order, without building
    /// anything. A caller using a Product.CpdGroupTypes reference gets the base method instead.
    /// </summary>
    public new IEnumerable<Cyravex.Plugin.ExtensibleGroupType> GetSupportedExtensibleGroupTypes()
    {
        yield return LoadFeederIec;
        yield return InfeedIec;
        yield return LoadFeederUl;
        yield return InfeedUl;
        yield return FeederConfigUl;
        yield return FeederConfigIec;
        yield return MainSwitchConfig;
        yield return LoadGroupCbConfig;
        yield return LoadGroup;
    }

    /// <summary>
    /// The base constructor runs before this body, so every value assigned here replaces whatever
    /// the base may have set for these members.
    /// </summary>
    public CpdDesktopGroupTypes()
    {
        LoadFeederIec = new LoadFeederIecExtensibleGroupType(
            LoadFeederIecGroupPropertiesModule.ReferenceInstance);
        // Both infeed types share InfeedCircuitModule.ReferenceInstance and differ only in their
        // settings module.
        InfeedIec = new InfeedIecExtensibleGroupType(
            InfeedIecSettingsModule.ReferenceInstance, InfeedCircuitModule.ReferenceInstance);
        LoadFeederUl = new LoadFeederUlExtensibleGroupType(
            LoadFeederUlGroupPropertiesModule.ReferenceInstance);
        InfeedUl = new InfeedUlExtensibleGroupType(
            InfeedUlSettingsModule.ReferenceInstance, InfeedCircuitModule.ReferenceInstance);
        // The UL and IEC feeder configurations follow the same pattern: a group properties module
        // first, then a configure module.
        FeederConfigUl = new FeederConfigUlExtensibleGroupType(
            FeederUlGroupPropertiesModule.ReferenceInstance,
            FeederUlConfigureModule.ReferenceInstance);
        FeederConfigIec = new FeederConfigIecExtensibleGroupType(
            FeederIecGroupPropertiesModule.ReferenceInstance,
            FeederIecConfigureModule.ReferenceInstance);
        MainSwitchConfig = new MainSwitchConfigGroupType(
            MainSwitchGroupPropertiesModule.ReferenceInstance,
            MainSwitchConfiguratorModule.ReferenceInstance);
        LoadGroupCbConfig = new LoadGroupCbConfigGroupType(
            LoadGroupCbGroupPropertiesModule.ReferenceInstance,
            LoadGroupCbConfiguratorModule.ReferenceInstance);
        LoadGroup = new LoadGroupExtensibleGroupType(
            LoadgroupGroupPropertiesModule.ReferenceInstance,
            LoadGroupCircuitModule.ReferenceInstance);
    }
}
