// Device type of the 24 V control-electronics supply (written from its callers: 115's factory, handler and observer, 190's ControlElectronics24VModuleProvider).
using System;
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.Infrastructure.Globalization;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.CE.ApplicationServices.SS_ConsumerGroupConsumptions;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.CE.PlugIn.Types.ControlElectronics24V;

public sealed class Ce24VDeviceType : PluginDeviceType
{
    /// <summary>
    /// GetText translates this id in the requested culture.
    /// </summary>
    public const string DeviceTypeTextId = "Sizer_ID_CE_24V_consumers";

    /// <summary>
    /// PluginDeviceTypeId returns this id.
    /// </summary>
    public static readonly Guid SizerDeviceTypeId = Guids4Plugin.Ce24VDeviceTypeId;

    /// <summary>
    /// Created on the first GetInstance call; every later call returns the same object.
    /// </summary>
    private static Ce24VDeviceType _instance;

    /// <summary>
    /// Starts empty, so the 24 V configurator gets no modules until SetSpecialModules has been
    /// called.
    /// </summary>
    private IEnumerable<ProgramModule> _specialModules = [];

    /// <summary>
    /// The private constructor means instances come only from GetInstance.
    /// </summary>
    private Ce24VDeviceType()
    {
    }

    public static Ce24VDeviceType GetInstance() => _instance ??= new();

    /// <summary>
    /// Must be set before Graphic, Thumbnail, GetText or ElectricalDataProvider is used. Only
    /// ElectricalDataProvider checks it and throws ArgumentNullException; the others dereference it
    /// directly.
    /// </summary>
    public IInstanceProvider Resolver { get; set; }
    public INameService NameService { get; set; }

    protected override Guid PluginDeviceTypeId => SizerDeviceTypeId;

    /// <summary>
    /// Translates the "ID_CE_Group" picture in the invariant culture; Thumbnail returns the same
    /// object.
    /// </summary>
    public override object Graphic => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedPicture("ID_CE_Group", CultureInfo.InvariantCulture);

    public override object Thumbnail => Graphic;

    /// <summary>
    /// The 24 V configurator is the only parent that lists this device's modules.
    /// </summary>
    public override IEnumerable<ProgramModule> GetProgramModules(ProgramModule parent)
        => ReferenceEquals(parent, ProgramModule.Dc24VoltConfigurator) ? _specialModules : [];

    /// <summary>
    /// Replaces the module list rather than adding to it; calling it with no arguments empties the
    /// list.
    /// </summary>
    public void SetSpecialModules(params ProgramModule[] modules)
    {
        _specialModules = modules;
    }

    public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
    {
        ArgumentNullException.ThrowIfNull(Resolver);
        // Builds a new provider on each call from three services resolved at that moment; the
        // services argument is not used.
        return new ControlElectronicsElectricalDataProvider(
            Resolver.Resolve<IServiceBase<ConsumerGroupConsumptionsInput, ConsumerGroupConsumptionsResult>>(),
            Resolver.Resolve<ICe24VDataFactory>(),
            Resolver.Resolve<ICable24VForCeDataFactory>());
    }

    public override string GetText(CultureInfo culture)
        => Resolver.Resolve<ISizerDesktopGlobalization>().GetTranslatedText(DeviceTypeTextId, culture);

    /// <summary>
    /// Returns a new permission object for every device passed in.
    /// </summary>
    public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device) => new Ce24VDevicePermission();
}
