/*
 * Describes the spindle-with-load-points device type for the plugin host. One instance is created
 * lazily through GetInstance. Its program modules, name service and resolver are set from outside
 * after creation. The resolver supplies the permission checker and translated texts, and the type
 * refuses to create devices itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Load.DomainModel.MechanicalSystems;
using Cyravex.Plugin;

namespace Desktop.Load.PlugIn.Types;

public class SpindleWithLoadPointsDeviceType : PluginDeviceType
{
    public static readonly Guid SizerDeviceTypeId = Guids4Plugin.SpindleWithLoadPointsDeviceTypeId;
    protected override Guid PluginDeviceTypeId { get; } = Guids4Plugin.SpindleWithLoadPointsDeviceTypeId;

    private ProgramModule _configurationModule;
    private PluginModule _devicePropertiesWithContent;

    private static SpindleWithLoadPointsDeviceType _Instance;

    /// <summary>
    /// Creates the instance on the first call and returns that same instance afterwards.
    /// </summary>
    public static SpindleWithLoadPointsDeviceType GetInstance()
    {
        if (_Instance == null)
        {
            _Instance = new SpindleWithLoadPointsDeviceType();
        }

        return _Instance;
    }

    private SpindleWithLoadPointsDeviceType()
    {
    }

    /// <summary>
    /// Must run before ProgramModules is enumerated, or both yielded modules are null.
    /// </summary>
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
    /// Yields the device-properties module first and the configuration module second.
    /// </summary>
    public override IEnumerable<ProgramModule> ProgramModules
    {
        get
        {
            yield return _devicePropertiesWithContent;
            yield return _configurationModule;
        }
    }

    public override PluginDeviceFactory CreateDeviceFactory()
    {
        // Always throws, so this type never builds devices through its own factory.
        throw new NotImplementedException("SIZER device should not be created by TST directly!");
    }

    public INameService NameService { get; set; }

    /// <summary>
    /// Must be set before ProjectTreePermissions, GetShortText or GetText is called, since each
    /// resolves its services through it.
    /// </summary>
    public IInstanceProvider Resolver { get; set; }

    public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
    {
        return new LoadDevicePermission(device, Resolver.Resolve<IMechanicalSystemsLoader>());
    }

    /// <summary>
    /// Short and full text use the same translation key, so both give the same string for a
    /// culture.
    /// </summary>
    public override string GetShortText(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>()
            .GetTranslatedText("Sizer_ID_LoadSelector_SpindleWithLoadPoints", culture);
    }

    public override string GetText(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>()
            .GetTranslatedText("Sizer_ID_LoadSelector_SpindleWithLoadPoints", culture);
    }
}
