/*
 * Defines a plugin device type for 24 V consumers and exposes it as a single lazily created
 * instance. Resolver and Globalization are assigned from outside after GetInstance. Until they are
 * set, pictures and texts come back null or empty, and no electrical data provider is built.
 * Program modules are supplied through SetModules and are returned only under the 24 V
 * configurator parent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.DCLink.Infrastructure.Factories;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.DCLink.ApplicationServices.DcLink24V.SS_Get24VConsumerGroups;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using IDriveCliqForDcLink24VFactory = Desktop.Common.Infrastructure.Factories.Interfaces.IDriveCliqForDcLink24VFactory;

namespace Desktop.DCLink.PlugIn.Types.DcLink24V;

public sealed class DCLink24VDeviceType : PluginDeviceType
{
    public static readonly Guid SizerDeviceTypeId = Guids4Plugin.DcLink24VDeviceTypeId;

    private static DCLink24VDeviceType _instance;
    
    /// <summary>
    /// The constructor is private, so this is the only way to get an instance; the first call
    /// creates it and later calls return that same object.
    /// </summary>
    public static DCLink24VDeviceType GetInstance() => _instance ??= new();
    
    public IInstanceProvider Resolver { get; set; }
    public ISizerDesktopGlobalization Globalization { get; set; }
    
    /// <summary>
    /// Graphic and Thumbnail look up the same picture with the invariant culture, and both are null
    /// while Globalization is unset.
    /// </summary>
    public override object Graphic => Globalization?.GetTranslatedPicture("ID_DcLinkGeneral67x67", CultureInfo.InvariantCulture);
    
    public override IEnumerable<ProgramModule> ProgramModules => [];

    public override object Thumbnail => Globalization?.GetTranslatedPicture("ID_DcLinkGeneral67x67", CultureInfo.InvariantCulture);
    
    protected override Guid PluginDeviceTypeId => SizerDeviceTypeId;

    /// <summary>
    /// Starts empty, so GetProgramModules yields nothing until SetModules runs.
    /// </summary>
    private ProgramModule[] _modules = [];

    private DCLink24VDeviceType()
    {
    }

    public override PluginDeviceFactory CreateDeviceFactory()
    {
        // Every call throws, so no device factory can be obtained from this type.
        throw new NotImplementedException("SIZER device should not be created by TST directly!");
    }

    public override IElectricalDataProvider ElectricalDataProvider(IServiceContainer services)
    {
        // Without a resolver, no dependencies can be looked up, so null is returned.
        if (Resolver == null)
            return null;

        // Each call resolves its dependencies again and builds a new collector and provider.
        var dataCollector = new DcLink24VConsumerDataCollector(
            Resolver.Resolve<Shared.Project.Infrastructure.Adapter.Interfaces.IProject>(),
            Resolver.Resolve<IMotorDataFor24vFactory>(),
            Resolver.Resolve<IDriveCliqForDcLink24VFactory>(),
            Resolver.Resolve<IArrangementInputCollector>(),
            Resolver.Resolve<Shared.Common.Infrastructure.Globalization.ISizerGlobalization>()
        );

        return new DcLink24VElectricalDataProvider(
            Resolver.Resolve<IServiceBase<Get24VConsumerGroupsInput, Get24VConsumerGroupsResult>>(),
            dataCollector
        );
    }

    public override IEnumerable<ProgramModule> GetProgramModules(ProgramModule parent)
    {
        // For example, with Dc24VoltConfigurator as parent, the array from SetModules is returned;
        // any other parent gets an empty array.
        return parent != ProgramModule.Dc24VoltConfigurator
            ? Array.Empty<ProgramModule>()
            : _modules;
    }

    public void SetModules(params IEnumerable<ProgramModule> modules)
    {
        // Copies the modules into a new array and replaces any earlier set; a null argument makes
        // ToArray throw.
        _modules = modules.ToArray();
    }

    public override string GetShortText(CultureInfo culture)
    {
        // A null Globalization gives an empty string. A non-null one that does not implement
        // ISizerGlobalization makes the cast throw. GetText returns the same text.
        return ((Shared.Common.Infrastructure.Globalization.ISizerGlobalization)Globalization)?.GetTranslatedText("ID_S120_24V_consumers", culture, true) ?? string.Empty;
    }

    public override string GetText(CultureInfo culture)
    {
        return ((Shared.Common.Infrastructure.Globalization.ISizerGlobalization)Globalization)?.GetTranslatedText("ID_S120_24V_consumers", culture, true) ?? string.Empty;
    }

    public override IDevicePermission ProjectTreePermissions(IReadOnlyDevice device)
    {
        // A new permission object is created for each call.
        return new DCLink24VDevicePermission();
    }
}
