// The device type of a control supply module (CSM) in a DC link, written from its callers (149 CSM factory, group and observer, 148 arrangement rule, 190 module provider) like the other device types.
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.DCLink.Infrastructure.Factories;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;
using Shared.DCLink.ApplicationServices.SS_GetCsmData;

namespace Desktop.DCLink.PlugIn.Types.CsmDevice;

public sealed class CsmDeviceType : PluginDeviceType
{
    public const string DeviceTypeTextId = "ID_Csm";
    public static readonly Guid SizerDeviceTypeId = Guids4Plugin.CsmDeviceTypeId;

    private static CsmDeviceType _instance = null!;

    /// <summary>One shared instance; Resolver must be set on it before use.</summary>
    public static CsmDeviceType GetInstance() => _instance ??= new();

    private ProgramModule[] _modules = [];
    private ProgramModule[] _specialModules = [];

    private CsmDeviceType()
    {
    }

    public IInstanceProvider? Resolver { get; set; }

    protected override Guid PluginDeviceTypeId => SizerDeviceTypeId;

    public override IEnumerable<ProgramModule> ProgramModules => _modules;

    public override object Graphic => Resolver?.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_DcLinkGeneral67x67", CultureInfo.InvariantCulture)!;

    public override object Thumbnail => Graphic;

    public override IEnumerable<ProgramModule> GetProgramModules(ProgramModule parent)
    {
        // Only the 24 V configurator gets the special modules.
        return ReferenceEquals(parent, ProgramModule.Dc24VoltConfigurator) ? _specialModules : [];
    }

    public void SetModules(params ProgramModule[] modules) => _modules = modules;

    public void SetSpecialModules(params ProgramModule[] modules) => _specialModules = modules;

    public override PluginDeviceFactory CreateDeviceFactory()
    {
        // CSM devices are created by CsmDeviceFactory inside the DC link, never by the host directly.
        throw new InvalidOperationException("SIZER device should not be created by TST directly!");
    }

    public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
    {
        ArgumentNullException.ThrowIfNull(Resolver);
        return new CsmElectricalDataProvider(
            Resolver.Resolve<ISS_GetCsmData>(),
            Resolver.Resolve<ICsmDataProviderInputFactory>(),
            Resolver.Resolve<IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>>(),
            Resolver.Resolve<ICsm24VConsumerGroupDataCollector>());
    }

    public override string GetShortText(CultureInfo culture) => GetText(culture);

    public override string GetText(CultureInfo culture)
    {
        return Resolver?.Resolve<ISizerDesktopGlobalization>().GetTranslatedText(DeviceTypeTextId, culture) ?? string.Empty;
    }

    public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device) => new CsmDevicePermission(device);
}
