/*
 * Describes the load cycle device type to the plugin host. It is a lazily created singleton. Its
 * two program modules arrive through SetModules. Its display text and project-tree permissions are
 * resolved through the externally assigned Resolver, so SetModules and Resolver must be set before
 * the host reads modules, text or permissions. It has no graphic, thumbnail or electrical data
 * provider, and its factory method throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.PlugIn.Types;
using Desktop.Load.PlugIn.Types.ProjectTree;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems;

namespace Desktop.Load.PlugIn.Types;

public class LoadCycleDeviceType : PluginDeviceType
{
    /// <summary>
    /// Public so that other types, such as LoadCycleChangeSetObserver, can match devices by this
    /// id. It holds the same Guid as PluginDeviceTypeId.
    /// </summary>
    public static readonly Guid SizerDeviceTypeId = Guids4Plugin.LoadCycleDeviceTypeId;

    private ProgramModule _configurationModule;
    private PluginModule _devicePropertiesWithContent;

    #region Singleton

    private static LoadCycleDeviceType _Instance;

    /// <summary>
    /// The first call creates the instance, and every later call returns that same object.
    /// </summary>
    public static LoadCycleDeviceType GetInstance()
    {
        if (_Instance == null) _Instance = new LoadCycleDeviceType();

        return _Instance;
    }

    #endregion

    #region DeviceType

    protected override Guid PluginDeviceTypeId { get; } = Guids4Plugin.LoadCycleDeviceTypeId;

    private LoadCycleDeviceType()
    {
    }

    public void SetModules(ProgramModule configurationModule, PluginModule devicePropertiesWithContent)
    {
        _configurationModule = configurationModule;
        _devicePropertiesWithContent = devicePropertiesWithContent;
    }

    public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
    {
        return null;
    }

    public override object Graphic => null;
    public override object Thumbnail => null;

    /// <summary>
    /// Yields the device properties module first, then the configuration module. Until SetModules
    /// runs, both fields are null and are yielded as null.
    /// </summary>
    public override IEnumerable<ProgramModule> ProgramModules
    {
        get
        {
            yield return _devicePropertiesWithContent;
            yield return _configurationModule;
        }
    }

    /// <summary>
    /// Always throws NotImplementedException, so no caller can obtain a device factory from this
    /// type.
    /// </summary>
    public override PluginDeviceFactory CreateDeviceFactory()
    {
        throw new NotImplementedException("SIZER device should not be created by TST directly!");
    }

    #endregion

    #region sizer service

    public INameService NameService { get; set; }

    public IInstanceProvider Resolver { get; set; }

    /// <summary>
    /// Builds a new LoadDevicePermission on each call. It pairs the device with the mechanical
    /// systems loader resolved from Resolver.
    /// </summary>
    public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
    {
        return new LoadDevicePermission(device,
            Resolver.Resolve<IMechanicalSystemsLoader>());
    }

    #endregion

    #region DeviceType-Members

    /// <summary>
    /// GetShortText and GetText use the same key with the same arguments, so both return the same
    /// text for a culture.
    /// </summary>
    public override string GetShortText(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_LoadCycle", culture, true);
    }

    public override string GetText(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText("ID_LoadCycle", culture, true);
    }

    #endregion
}
