using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Cyravex.Base.Prism.SelectionTool.Plugin.OtherDeviceConfigurator;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.Shared.FeatureFlag;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Fields;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation.Values;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Moq;
using Newtonsoft.Json;
using Unity;
using Unity.Lifetime;
using Xunit;
using SafetyPlugin = Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Plugin;

namespace Cyravex.SafetyEvaluation.Tests;

/// <summary>
/// The safety-evaluation plug-in as the shell configures it (016's DesktopPluginDataLoader: Configure into the shell's
/// Unity container, then OnConfigured with the host's backend and platform services, then the project load). The
/// shell's PluginAssembliesLoader finds the plug-in assembly only after its signature check (WinVerifyTrust and the
/// trusted keys), which stays in force and which an unsigned build here does not pass: the test begins behind it,
/// with the plug-in instance that the loader would create.
/// </summary>
public class SafetyPluginTests
{
    [Fact]
    public void ProjectSafetyFunctionIsEvaluatedThroughThePlugin()
    {
        // The project as saved: an IEC 62061 area whose function has a sensor and an actuator, each with the values
        // that the safety-values dialog calculated (kept on the group, as for devices without a library entry).
        var sensor = new SafetyValues
        {
            Norm = SafetyStandard.Iec62061, Subsystem = SubsystemType.Detection, Calculation = CalculationFaultrate.LambdaD,
            ArchitectureIec = ArchitectureIec.OneChannel, LambdaD = 1e-7, Dc = 90, T1 = 20, ArchitecturalConstraints = ArchitecturalConstraints.No,
        };
        var actuator = new SafetyValues
        {
            Norm = SafetyStandard.Iec62061, Subsystem = SubsystemType.Reaction, Calculation = CalculationFaultrate.LambdaD,
            ArchitectureIec = ArchitectureIec.TwoChannel, LambdaD = 2e-7, Dc = 60, T1 = 20, T2 = 1, T2Frequency = FrequencyTimeSpan.Day,
            CcfFactor = CcfFactors.Five, ArchitecturalConstraints = ArchitecturalConstraints.No,
        };
        var culture = Mock.Of<ICultureProvider>(c => c.GetCurrentCulture() == CultureInfo.InvariantCulture);
        new ResultCalculator(sensor, culture).CalculateResultValues();
        new ResultCalculator(actuator, culture).CalculateResultValues();

        var function = new Function { Id = Guid.NewGuid(), Name = "Stop", RequiredSafetyIntegrityLevel = SafetyIntegrityLevel.Sil2 };
        function.DetectionGroups.Add(new Group { Id = Guid.NewGuid(), Name = "Sensor", SubsystemType = SubsystemType.Detection, ArticleId = "a1", SafetyValuesForJsonSerialization = sensor });
        function.ReactionGroups.Add(new Group { Id = Guid.NewGuid(), Name = "Contactors", SubsystemType = SubsystemType.Reaction, ArticleId = "a2", SafetyValuesForJsonSerialization = actuator });
        var saved = new Root { Id = Guid.NewGuid() };
        var area = new Area { Id = Guid.NewGuid(), Name = "Press", Standard = SafetyStandard.Iec62061 };
        area.Functions.Add(function);
        saved.Areas.Add(area);

        var host = new SafetyHost(JsonConvert.SerializeObject(saved));
        if (host.ModuleWithoutWpf != null)
        {
            Assert.Contains("SafetyModuleAdapter", host.ModuleWithoutWpf.StackTrace);
        }

        // Configure registered the plug-in's persistence in the shell's container.
        Assert.IsType<Persistence>(host.Container.Resolve<IPersistence>());

        // The project load: the explorer reads the saved evaluation into its model, joined to the plug-in's values
        // service; it then selects the first area, which clears the UI's keyboard focus (WPF, not on this machine).
        var loadedWithoutWpf = Record.Exception(() => host.Plugin.OnProjectedLoaded());
        if (loadedWithoutWpf != null)
        {
            Assert.IsType<FileNotFoundException>(loadedWithoutWpf);
            Assert.Contains("ClearFocus", loadedWithoutWpf.StackTrace);
        }

        var explorer = (SafetyEvaluationExplorer)typeof(SafetyPlugin).GetField("_explorer", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(host.Plugin)!;
        var loaded = explorer.Root.Areas.Single().Functions.Single();
        Assert.Equal(SafetyStandard.Iec62061, loaded.Standard);
        Assert.Equal(sensor.Pfhd.Value + actuator.Pfhd.Value, loaded.Pfhd.Value, 14);
        Assert.Equal(SafetyIntegrityLevel.Sil2, loaded.SafetyIntegrityLevel);
        Assert.False(loaded.HasViolations);
        // The plug-in's own safety-value library comes with it.
        Assert.True(explorer.VdmaCollection.BuiltIn.IsBuiltIn);
    }

    /// <summary>The shell around the plug-in: its container and the backend and platform services it hands in.</summary>
    private sealed class SafetyHost
    {
        public UnityContainer Container { get; } = new();
        public SafetyPlugin Plugin { get; } = new();

        /// <summary>
        /// Set when OnConfigured stopped at the plug-in's program module: its adapter takes the shell's popup service,
        /// whose popups are WPF controls, and the WPF runtime is not on this machine. Everything the plug-in builds
        /// before its module (libraries, texts, values service, explorer, dialogs, report printer) is in place then.
        /// </summary>
        public Exception ModuleWithoutWpf { get; }

        public SafetyHost(string savedEvaluation)
        {
            var project = new Mock<IGroup>();
            project.Setup(p => p.GetProperty(Persistence.DataKey)).Returns(savedEvaluation);
            var graph = new Mock<IGraph>();
            graph.Setup(g => g.GetProject()).Returns(project.Object);
            graph.As<IReadOnlyGraph>().Setup(g => g.GetProject()).Returns(project.Object);
            foreach (var id in new[] { "a1", "a2" })
            {
                var article = Mock.Of<IArticle>(a => a.Id == id);
                graph.Setup(g => g.GetArticle(id)).Returns(article);
                graph.As<IReadOnlyGraph>().Setup(g => g.GetArticle(id)).Returns(article);
            }

            var host = new UnityHost(Container);
            // The shell's own services that the plug-in looks up.
            Container.RegisterInstance(Mock.Of<IApplicationDatabaseService>());
            Container.RegisterInstance(Mock.Of<ISafetyEvaluationPluginLocator>());

            var backend = new Mock<IBackendServiceContainer> { DefaultValue = DefaultValue.Mock };
            backend.SetupGet(b => b.Graph).Returns(graph.Object);
            backend.SetupGet(b => b.Resolver).Returns(host);
            backend.Setup(b => b.CultureProvider.GetCurrentCulture()).Returns(CultureInfo.InvariantCulture);
            backend.Setup(b => b.FileExchange.EnumerateFilesInUserStorage()).Returns([]);
            var platform = new Mock<IPlatformServiceContainer> { DefaultValue = DefaultValue.Mock };

            Plugin.Configure(host, new Mock<IFeatureService>().Object);
            try
            {
                Plugin.OnConfigured(host, backend.Object, platform.Object);
            }
            catch (FileNotFoundException e) when (e.FileName?.StartsWith("Presentation", StringComparison.Ordinal) == true
                                                  || e.FileName?.StartsWith("WindowsBase", StringComparison.Ordinal) == true)
            {
                ModuleWithoutWpf = e;
            }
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
