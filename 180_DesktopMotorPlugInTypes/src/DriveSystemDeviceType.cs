/*
 * Describes the drive-system device kind to the plugin host through one shared instance. It
 * supplies translated names and pictures through a resolver that is assigned later, three program
 * modules that must be provided through SetModules, and a permission object for each device. It
 * offers no device factory and no electrical data provider.
 */
using System.Collections.Generic;
using System.Globalization;

using Desktop.Common.Infrastructure.Globalization;

using Cyravex.Plugin;

using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.PlugIn.Types;

public class DriveSystemDeviceType : PluginDeviceType
{
  public const string DeviceTypeTextId = "ID_DriveSystem";
  public const string DeviceTypeShortTextId = "ID_DriveSystem";

  public static readonly System.Guid SizerDeviceTypeId = Guids4Plugin.DriveSystemDeviceTypeId;
  /// <summary>
  /// Created lazily by GetInstance, so every caller gets the same object and the same injected
  /// Resolver, NameService and modules.
  /// </summary>
  private static DriveSystemDeviceType? _instance;

  /// <summary>
  /// These start as null-forgiven placeholders and hold real modules only after SetModules has run.
  /// </summary>
  private PluginModule _configurationModule = null!;
  private PluginModule _devicePropertiesWithContent = null!;
  private PluginModule _dimensioningModule = null!;

  protected override System.Guid PluginDeviceTypeId { get; } = SizerDeviceTypeId;

  private DriveSystemDeviceType()
  {
  }

  public override object Graphic => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_UnspecifiedMotor16x16");
  public override object Thumbnail => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_UnspecifiedMotor16x16");

  /// <summary>
  /// The modules are yielded in a fixed order: properties, dimensioning, configuration. Enumerating
  /// before SetModules yields the null placeholders.
  /// </summary>
  public override IEnumerable<ProgramModule> ProgramModules
  {
    get
    {
      yield return _devicePropertiesWithContent;
      yield return _dimensioningModule;
      yield return _configurationModule;
    }
  }

  public INameService NameService
  {
    get;
    set;
  } = null!;

  /// <summary>
  /// Must be assigned before Graphic, Thumbnail, GetText or GetShortText is used, because each of
  /// them resolves the globalization service through it.
  /// </summary>
  public Shared.Common.Infrastructure.Commons.InstanceProvider.IInstanceProvider Resolver
  {
    get;
    set;
  } = null!;

  public void SetModules(PluginModule devicePropertiesWithContent, PluginModule dimensioningModule, PluginModule configurationModule)
  {
    _devicePropertiesWithContent = devicePropertiesWithContent;
    _dimensioningModule = dimensioningModule;
    _configurationModule = configurationModule;
  }

  /// <summary>
  /// The null-coalescing assignment is not synchronized, so two threads calling this at the same
  /// moment could each construct an instance.
  /// </summary>
  public static DriveSystemDeviceType GetInstance()
  {
    _instance ??= new DriveSystemDeviceType();

    return _instance;
  }

  /// <summary>
  /// Devices of this type are never built through this path. Any call throws.
  /// </summary>
  public override PluginDeviceFactory CreateDeviceFactory()
  {
    throw new System.NotImplementedException("SIZER device should not be created by TST directly!");
  }

  /// <summary>
  /// The culture argument is not used. The text comes from the resolved service, and because both
  /// IDs are the same, short and long text are identical.
  /// </summary>
  public override string GetShortText(CultureInfo culture)
  {
    return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText(DeviceTypeShortTextId, true);
  }

  public override string GetText(CultureInfo culture)
  {
    return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText(DeviceTypeTextId, true);
  }

  /// <summary>
  /// Returns a new permission object on every call, each bound to the device it is given.
  /// </summary>
  public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
  {
    return new DriveSystemDevicePermission(device);
  }

  /// <summary>
  /// Null means this device type provides no electrical data.
  /// </summary>
  public override IElectricalDataProvider? ElectricalDataProvider(IServiceContainer services)
  {
    return null;
  }
}
