// The desktop host as the tests play it (016's DesktopPluginDataLoader: Configure into the shell's Unity container, then
// OnConfigured with the host's backend and platform services); the shell program itself is not built here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.ElectricalSettings;
using Cyravex.Shared.Units;
using Cyravex.Shared.FeatureFlag;
using Dalrilin.CPD.Designer.Tests;
using Desktop.CE.Tests;
using Moq;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product;
using Siemens.Dalrilin.CPD.Product.Reporting.ObjectCreator;
using Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederIEC;
using Siemens.Dalrilin.CPD.Product.Objects.LoadFeederUl;
using Unity;
using Unity.Lifetime;

// The plug-in sets the designer's group and device types as statics when it is created: one host at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Dalrilin.CPD.Plugin.Tests;

/// <summary>
/// The plug-in as the shell creates it, but through its test constructor: the default constructor runs
/// CpdDependenciesVerificationHelper.VerifyDependencies (the DLL signature check against the signer key in the code),
/// which stays in force and which an unsigned build here does not pass. The tests begin behind that check.
/// </summary>
public sealed class DesignerPlugin : CpdDesktopPlugin
{
    public DesignerPlugin() : base(new PluginCommandFactory())
    {
    }

    public ICpdServiceContainer Services => m_Services;
    public IDisclaimerService DisclaimerService => m_DisclaimerService;
    public ICpdMainCircuitEnvironments Environments => m_MainCircuitEnvironments;
    public IInfeedIecHelper InfeedHelperIec => m_InfeedHelperIec;
    public LoadFeederIecGroupCreator LoadFeederIecGroupCreator => m_LoadFeederIecGroupCreator;
    public AutoCableDimensioningCalculatorIec AutoCableDimensioningIec => m_AutoCableDimensioningCalculatorIec;
    public ICpdDataProvider DataProvider => m_CpdDataProvider;
    public UserSettings UserSettings => m_UserSettings;
    public ICpdService CpdService => m_CpdService;
    public ILoadDataProviderIec LoadDataProviderIec => m_LoadDataProviderIec;
    public IHybridStarterHelper HybridStarterHelper => m_HybridStarterHelper;
    public ICableDimensioningHelperIec CableDimensioningHelperIec => m_CableDimensioningHelperIec;
    public IFeederDevicesCreatorIec FeederDevicesCreatorIec => m_FeederDevicesCreatorIec;
    public IInfeedUlHelper InfeedHelperUl => m_InfeedHelperUl;
    public LoadFeederUlGroupCreator LoadFeederUlGroupCreator => m_LoadFeederUlGroupCreator;
    public ILoadDataProviderUl LoadDataProviderUl => m_LoadDataProviderUl;
    public Siemens.Dalrilin.CPD.Product.Objects.FeederUl.FeederDevicesCreatorUl FeederDevicesCreatorUl => m_FeederDevicesCreatorUl;
    public Siemens.Dalrilin.CPD.Product.CableDimensioningCalculation.AutoCableDimensioningCalculatorUl AutoCableDimensioningUl => m_AutoCableDimensioningCalculatorUl;

    /// <summary>The report's object creators, joined as RegisterReportingListners joins them.</summary>
    internal ReportObjectCreator CreateReportObjectCreator() => new(m_Services, m_CpdService, m_AccessoriesCreators,
        m_MainSwitchIecRepository, m_MainSwitchUlRepository, m_InfeedHelperIec, m_HybridStarterHelper);
}

public sealed class DesignerHost
{
    public UnityContainer Container { get; } = new();
    public DesignerPlugin Plugin { get; } = new();
    public IGraph Graph { get; }
    public InMemoryGraph Store { get; }
    internal MemoryStorage SessionStorage { get; } = new();
    internal MemoryStorage ProjectStorage { get; } = new();
    public Mock<IPluginPopupService> Popups { get; } = new();
    public Mock<IBackendServiceContainer> Backend { get; } = new() { DefaultValue = DefaultValue.Mock };

    /// <summary>
    /// Set when OnConfigured stopped at the first program module: the modules load their icons (WPF bitmaps), and the
    /// WPF runtime is not on this machine. Everything the plug-in builds before its modules is in place then.
    /// </summary>
    public Exception ModulesWithoutWpf { get; }

    /// <param name="catalogue">The host's product catalogue (its technical data provider), given before the plug-in is configured.</param>
    public DesignerHost(ITechnicalDataProvider catalogue = null)
    {
        (Graph, Store) = InMemoryGraph.Create();
        var names = 0;
        Backend.Setup(b => b.CultureProvider.GetCurrentCulture()).Returns(CultureInfo.InvariantCulture);
        Backend.SetupGet(b => b.Graph).Returns(Graph);
        Backend.SetupGet(b => b.SessionStorage).Returns(SessionStorage);
        Backend.Setup(b => b.StorageContainer.GetStorage(It.IsAny<Guid>())).Returns(ProjectStorage);
        Backend.Setup(b => b.NameService.CreateName(It.IsAny<IGroup>(), It.IsAny<string>()))
            .Returns((IGroup _, string prefix) => prefix + ++names);
        // The host's global IEC defaults: a TN-S net of 400 V, 50 Hz, 50 kA; feeders fused, direct start, thermal
        // overload relay class 10, coordination type 2, 24 V DC control voltage, PVC-insulated copper cable laid as method C.
        Backend.Setup(b => b.MainCircuitEnvironment3.InfeedDefaultsIec).Returns(Fake<IInfeedDefaultsIec>.Of((name, _) => name switch
        {
            "get_SystemConfiguration" => IecSystemConfiguration.TN_S,
            "get_NominalVoltage" => ValueWithUnit.Create(400, Unit.Volt),
            "get_Frequency" => ValueWithUnit.Create(50, Unit.Hertz),
            "get_MaximumShortCircuitCurrentRating" => ValueWithUnit.Create(50000, Unit.Ampere),
            _ => null
        }));
        Backend.Setup(b => b.MainCircuitEnvironment3.FeederDefaultsIec).Returns(Fake<IFeederDefaultsIec>.Of((name, _) => name switch
        {
            "get_ProtectionType" => ProtectionType.Fused,
            "get_OverloadClass" => OverloadClass.Class10,
            "get_ConnectionType" => Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewCopperConductor,
            "get_CoordinationType" => Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType2,
            "get_OverloadProtection" => OverloadProtection.ThermalOverloadRelay,
            "get_StartType" => StartType.Direct,
            "get_ControlCircuitVoltage" => Siemens.Dalrilin.CPD.ValueWithUnitExtensions.AsVoltage(ValueWithUnit.Create(24, Unit.Volt), Cyravex.Plugin.Product.LoadFeeder.VoltageType.Dc),
            "get_TemperatureInside" => ValueWithUnit.Create(35, Unit.DegreeCentiGrade),
            "get_NoOfLoadsInDuct" => ValueWithUnit.Create(1, Unit.Number),
            "get_InstallationMethod" => InstallationMethodIec.C,
            "get_ConductorMaterial" => Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial.Copper,
            "get_Isolation" => Isolation.PVC,
            _ => null
        }));
        // Loads: 20 m of PVC-insulated copper cable laid as method C, 30 °C outside the panel.
        Backend.Setup(b => b.MainCircuitEnvironment3.LoadDefaultsIec).Returns(Fake<ILoadDefaultsIec>.Of((name, _) => name switch
        {
            "get_CableLength" => ValueWithUnit.Create(20, Unit.Meter),
            "get_TemperatureOutside" => ValueWithUnit.Create(30, Unit.DegreeCentiGrade),
            "get_NoOfLoadsInDuct" => ValueWithUnit.Create(1, Unit.Number),
            "get_InstallationMethod" => InstallationMethodIec.C,
            "get_ConductorMaterial" => Cyravex.Plugin.Product.LoadFeeder.ConductorMaterial.Copper,
            "get_Isolation" => Isolation.PVC,
            _ => null
        }));
        // The host's global UL defaults: a grounded-wye net of 480 V, 60 Hz, 65 kA; feeders of construction type F (breaker
        // and contactor) with the overload protection in the breaker, direct start, coordination type 1, 24 V DC control
        // voltage, 40 °C inside the panel, 75 °C terminals; loads with 20 m of cable at 30 °C.
        Backend.Setup(b => b.MainCircuitEnvironment3.InfeedDefaultsUl).Returns(Fake<IInfeedDefaultsUl>.Of((name, _) => name switch
        {
            "get_SystemConfiguration" => SystemConfigurationUl.GroundedWye,
            "get_NominalVoltage" => MainCircuitVoltageUl.AC480,
            "get_Frequency" => ValueWithUnit.Create(60, Unit.Hertz),
            "get_MaximumShortCircuitCurrentRating" => ValueWithUnit.Create(65, Unit.KiloAmpere),
            _ => null
        }));
        Backend.Setup(b => b.MainCircuitEnvironment3.FeederDefaultsUl).Returns(Fake<IFeederDefaultsUl>.Of((name, _) => name switch
        {
            "get_StartType" => StartType.Direct,
            "get_ConstructionType" => ConstructionTypeUl.Type1SD,
            "get_OverloadProtection" => OverloadProtection.InMCB,
            "get_CoordinationType" => Cyravex.Plugin.Product.LoadFeeder.CoordinationType.CoordType1,
            "get_ControlCircuitVoltage" => Siemens.Dalrilin.CPD.ValueWithUnitExtensions.AsVoltage(ValueWithUnit.Create(24, Unit.Volt), Cyravex.Plugin.Product.LoadFeeder.VoltageType.Dc),
            "get_ConnectionType" => Cyravex.Plugin.Product.LoadFeeder.ConnectionType.ScrewCopperConductor,
            "get_TemperatureInside" => ValueWithUnit.Create(40, Unit.DegreeCentiGrade),
            "get_NoOfLoadsInDuct" => ValueWithUnit.Create(1, Unit.Number),
            "get_MaximumTerminalTemperature" => ValueWithUnit.Create(75, Unit.DegreeCentiGrade),
            _ => null
        }));
        Backend.Setup(b => b.MainCircuitEnvironment3.LoadDefaultsUl).Returns(Fake<ILoadDefaultsUl>.Of((name, _) => name switch
        {
            "get_CableLength" => ValueWithUnit.Create(20, Unit.Meter),
            "get_MinimumCableCrossSectionOutside" => CrossSectionUl._10,
            "get_TemperatureOutside" => ValueWithUnit.Create(30, Unit.DegreeCentiGrade),
            "get_NoOfLoadsInDuct" => ValueWithUnit.Create(1, Unit.Number),
            "get_MaximumTerminalTemperature" => ValueWithUnit.Create(75, Unit.DegreeCentiGrade),
            _ => null
        }));
        // The host's device factory: a device of the type in the group, with an article per MLFB, the first the main module.
        Backend.Setup(b => b.DeviceFactory.CreateDevice(It.IsAny<DeviceType>(), It.IsAny<string>(), It.IsAny<IGroup>(), It.IsAny<IEnumerable<string>>()))
            .Returns((DeviceType type, string name, IGroup group, IEnumerable<string> mlfbs) =>
            {
                var device = group.CreateDevice(type.DeviceTypeId, name);
                foreach (var mlfb in mlfbs)
                {
                    device.CreateArticle(mlfb);
                }

                device.GetArticles().First().SetProperty(Constants.ArticleMainModuleKey, "True");
                return device;
            });
        if (catalogue != null)
        {
            Backend.SetupGet(b => b.TechnicalDataProvider).Returns(catalogue);
        }

        var platform = new Mock<IPlatformServiceContainer> { DefaultValue = DefaultValue.Mock };
        platform.SetupGet(p => p.PopupService).Returns(Popups.Object);
        var host = new UnityHost(Container);

        Plugin.Configure(host, new Mock<IFeatureService>().Object);
        try
        {
            Plugin.OnConfigured(host, Backend.Object, platform.Object);
        }
        catch (FileNotFoundException e) when (e.FileName?.StartsWith("Presentation", StringComparison.Ordinal) == true
                                              || e.FileName?.StartsWith("WindowsBase", StringComparison.Ordinal) == true)
        {
            ModulesWithoutWpf = e;
        }
    }

    /// <summary>The shell's container as its IoC wrapper hands it to the plug-ins.</summary>
    private sealed class UnityHost(IUnityContainer container) : IIoCContainer, IResolver
    {
        public void RegisterGlobal<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
            => container.RegisterType<TInterface, TImplementation>(new ContainerControlledLifetimeManager());

        public void RegisterPerUser<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface
            => container.RegisterType<TInterface, TImplementation>(new ContainerControlledLifetimeManager());

        public void RegisterInstance<TInterface>(TInterface instance) where TInterface : class
            => container.RegisterInstance(typeof(TInterface), instance, new ContainerControlledLifetimeManager());

        public TInterface Resolve<TInterface>() => container.Resolve<TInterface>();

        public TInterface TryResolve<TInterface>() => container.IsRegistered<TInterface>() ? container.Resolve<TInterface>() : default;
    }
}
