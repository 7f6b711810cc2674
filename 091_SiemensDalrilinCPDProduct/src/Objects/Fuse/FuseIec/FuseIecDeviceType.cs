/*
 * Describes the fuse device type: its texts, graphic, device name and the program modules shown
 * for it. The configure module is always selected.
 */
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec.Modules;
using System.Globalization;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec;

public class FuseIecDeviceType : CpdDeviceType
{
    private readonly CustomDevicePropertiesModule m_SpecialProductProperties;
    protected readonly FuseIecConfigureModuleBase m_ConfigureModule;
    protected readonly FuseIecArticleOverviewModuleBase m_ArticleOverviewModule;

    /// <summary>
    /// Built with the private parameterless constructor, so its module fields stay null.
    /// </summary>
    public static FuseIecDeviceType ReferenceInstance { get; } = new();

    public static string Id { get; } = Constants.FuseIecDeviceTypeGuid.ToString();

    protected override Guid PluginDeviceTypeId { get; } = Constants.FuseIecDeviceTypeGuid;

    public FuseIecDeviceType(
        FuseIecConfigureModuleBase configureModule,
        FuseIecArticleOverviewModuleBase articleOverviewModule,
        FuseIecPropertiesModuleBase? propertiesModule = null)
    {
        // The properties module is optional and defaults to null.
        m_SpecialProductProperties = propertiesModule!;
        m_ConfigureModule = configureModule!;
        m_ArticleOverviewModule = articleOverviewModule;
    }

    private FuseIecDeviceType()
    {
    }

    public override string GetShortText(CultureInfo culture) => TextProvider.GetText("Fuse", culture);

    public override string GetText(CultureInfo culture) => TextProvider.GetText("Fuse", culture);

    public override object Graphic => ImageHelper.GetGraphic("Images/P_I201_XX_04187P.png", typeof(FuseIecDeviceType));

    public override object Thumbnail { get; }

    public override IModuleSelectionStrategy SelectionStrategy => ModuleSelectionStrategies.Constant(m_ConfigureModule);

    /// <summary>
    /// Yields the properties, configure and article overview modules in that order.
    /// </summary>
    public override IEnumerable<ProgramModule> ProgramModules
    {
        get
        {
            yield return m_SpecialProductProperties;
            yield return m_ConfigureModule;
            yield return m_ArticleOverviewModule;
        }
    }

    public override string GetDeviceName() => "CPD_Fuse_Configurator";

    /// <summary>
    /// Compares the device's type id with the string form of the fuse type Guid, ignoring case. A
    /// null device gives false.
    /// </summary>
    internal static bool IsFuseIecDeviceType(IReadOnlyDevice? device)
    {
        if (device == null)
        {
            return false;
        }

        return device.DeviceType.DeviceTypeId.Equals(Id, StringComparison.InvariantCultureIgnoreCase);
    }
}
