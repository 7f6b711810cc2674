/*
 * Describes the motor module device type as one lazily created shared instance. Callers inject its
 * three main program modules with SetModules, its extra modules with SetSpecialModules, and the
 * Resolver. These must be set before the modules are listed or any text, picture or data provider
 * is requested. Texts and pictures are looked up through the Resolver, and creating devices
 * directly through this type always throws.
 */
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Converter.ApplicationServices.MotorModule.SS_GetMotorModule24VConsumption;

namespace Desktop.Converter.PlugIn.Types.MotorModule;

public class MotorModuleDeviceType : PluginDeviceType
{
    private PluginModule _devicePropertiesWithContent = null!;
    private PluginModule _dimensioningModule = null!;
    private PluginModule _configurationModule = null!;

    private static MotorModuleDeviceType _instance = null!;
    public const string DeviceTypeTextId = "ID_MotorModule";
    public const string DeviceTypeShortTextId = "ID_MotorModule";
    public static readonly Guid SizerDeviceTypeId = Guids4Plugin.MotorModuleDeviceTypeId;

    /// <summary>
    /// The first call creates the instance and later calls return that same object, so modules and
    /// Resolver set on it are shared by every caller.
    /// </summary>
    public static MotorModuleDeviceType GetInstance() => _instance ??= new();

    private IEnumerable<ProgramModule> _specialModules = [];

    protected override Guid PluginDeviceTypeId { get; } = SizerDeviceTypeId;

    private MotorModuleDeviceType()
    {
        // allow creation by factory only
    }

    public override IEnumerable<ProgramModule> GetProgramModules(ProgramModule parent)
    {
        // Matches by reference identity, so any other parent object, even an equal one, gets an
        // empty sequence.
        if (ReferenceEquals(parent, ProgramModule.Dc24VoltConfigurator))
        {
            return _specialModules;
        }

        return [];
    }

    public override PluginDeviceFactory CreateDeviceFactory()
    {
        throw new NotImplementedException("SIZER device should not be created by TST directly!");
    }

    public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
    {
        // Throws ArgumentNullException if Resolver was never assigned; the services argument is
        // not used.
        ArgumentNullException.ThrowIfNull(Resolver);
        return new MotorModuleElectricalDataProvider(Resolver.Resolve<IServiceBase<GetMotorModule24VConsumptionInput, GetMotorModule24VConsumptionResult>>());
    }

    public override string GetShortText(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText(DeviceTypeShortTextId, culture);
    }

    public override string GetText(CultureInfo culture)
    {
        return Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText(DeviceTypeTextId, culture);

    }

    /// <summary>
    /// Until this runs the three fields hold null, so enumerating ProgramModules would yield nulls.
    /// </summary>
    public void SetModules(PluginModule devicePropertiesWithContent, PluginModule dimensioningModule, PluginModule configurationModule)
    {
        _devicePropertiesWithContent = devicePropertiesWithContent;
        _dimensioningModule = dimensioningModule;
        _configurationModule = configurationModule;
    }

    public void SetSpecialModules(params ProgramModule[] modules)
    {
        // The array is stored as given, and a later call replaces the previous set; calling with
        // no arguments leaves an empty set.
        _specialModules = modules;
    }

    public IInstanceProvider? Resolver { get; set; }
    public INameService? NameService { get; set; }
    public override object Graphic => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_UnspecifiedMoMo16x16", CultureInfo.InvariantCulture);
    public override object Thumbnail => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_UnspecifiedMoMo16x16", CultureInfo.InvariantCulture);

    public override IEnumerable<ProgramModule> ProgramModules
    {
        // Because this is an iterator, the fields are read each time the sequence is enumerated,
        // so modules set after getting the property are still seen.
        get
        {
            yield return _devicePropertiesWithContent;
            yield return _dimensioningModule;
            yield return _configurationModule;
        }
    }

    public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device) => new MotorModuleDevicePermission(device);
}
