/*
 * Describes the line-module device type to the plugin host through one lazily created shared
 * instance. Texts and pictures come from a globalization service and the electrical data provider
 * from a consumption service, both resolved through Resolver, which must be set before either is
 * requested. SetModules and SetSpecialModules must run before the module lists are read; until
 * then ProgramModules yields three nulls and GetProgramModules yields an empty list. Creating
 * devices directly through this type is refused.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.LineModule.SS_GetLineModuleAndAIMConsumption;

namespace Desktop.Converter.PlugIn.Types.LineModule;

public class LineModuleDeviceType : PluginDeviceType
{
    #region Fields

    private PluginModule _devicePropertiesWithContent;
    private PluginModule _dimensioningModule;
    private PluginModule _configureModule;
    private static LineModuleDeviceType _instance;
    private IEnumerable<ProgramModule> _specialModules = Array.Empty<ProgramModule>();
    public static readonly Guid SizerDeviceTypeId = Guids4Plugin.LineModuleDeviceTypeId;
    public const string DeviceTypeTextId = "ID_LineModule";
    public const string DeviceTypeShortTextId = "ID_LineModule";

    #endregion

    #region Methods

    /// <summary>
    /// Creates the instance on the first call and returns that same object afterwards, so Resolver
    /// and the modules set on it are seen by every caller.
    /// </summary>
    public static LineModuleDeviceType GetInstance() =>
        _instance ?? (_instance = new LineModuleDeviceType());

    #endregion


    #region Constructors

    private LineModuleDeviceType()
    {
    }

    #endregion

    protected override Guid PluginDeviceTypeId { get; } = SizerDeviceTypeId;

    #region Implementation of PluginDeviceType

    /// <summary>
    /// Throws on every call, so the host cannot create these devices through this type.
    /// </summary>
    public override PluginDeviceFactory CreateDeviceFactory() =>
        throw new NotImplementedException("SIZER device should not be created by TST directly!");

    public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
    {
        // Fails with ArgumentNullException if Resolver was never assigned, before any service is
        // resolved.
        ArgumentNullException.ThrowIfNull(Resolver, "Resolver");
        return new LineModuleElectricalDataProvider(Resolver
            .Resolve<ISS_GetLineModuleAndAimConsumption>());
    }

    /// <summary>
    /// Short text and full text are looked up with the same text id, so both return the same
    /// translation.
    /// </summary>
    public override string GetShortText(CultureInfo culture) =>
        ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>())
            .GetTranslatedText(DeviceTypeTextId, culture, true);

    public override string GetText(CultureInfo culture) =>
        ((ISizerGlobalization)Resolver.Resolve<ISizerDesktopGlobalization>())
            .GetTranslatedText(DeviceTypeTextId, culture, true);

    public override IEnumerable<ProgramModule> GetProgramModules(ProgramModule parent)
    {
        // Special modules appear only under the 24 V configurator parent; any other parent gets an
        // empty list.
        if (parent != ProgramModule.Dc24VoltConfigurator)
        {
            return Array.Empty<ProgramModule>();
        }

        return _specialModules;
    }

    public void SetModules(PluginModule devicePropertiesWithContent,
        PluginModule dimensioningModule,
        PluginModule configureModule)
    {
        _devicePropertiesWithContent = devicePropertiesWithContent;
        _dimensioningModule = dimensioningModule;
        _configureModule = configureModule;
    }

    public void SetSpecialModules(params ProgramModule[] modules)
    {
        _specialModules = modules;
    }

    #endregion

    #region Properties and fields

    public IInstanceProvider Resolver { get; set; }
    public INameService NameService { get; set; }

    #endregion

    /// <summary>
    /// Graphic and Thumbnail use the same 16x16 picture id with the invariant culture, so the
    /// result does not depend on the user's language.
    /// </summary>
    public override object Graphic => Resolver.Resolve<ISizerDesktopGlobalization>()
        .GetTranslatedPicture("ID_UnspecifiedLM16x16", CultureInfo.InvariantCulture);

    public override object Thumbnail => Resolver.Resolve<ISizerDesktopGlobalization>()
        .GetTranslatedPicture("ID_UnspecifiedLM16x16", CultureInfo.InvariantCulture);

    /// <summary>
    /// Yields the modules in a fixed order: properties, dimensioning, then configure.
    /// </summary>
    public override IEnumerable<ProgramModule> ProgramModules
    {
        get
        {
            yield return _devicePropertiesWithContent;
            yield return _dimensioningModule;
            yield return _configureModule;
        }
    }

    public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device) =>
        new LineModulePermission(device);
}
