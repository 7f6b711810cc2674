// The desktop host as the tests play it (016's DesktopPluginBootstrapper/DesktopPluginDataLoader: Configure into the shell's
// Unity container, then OnConfigured with the host's backend and platform services); the shell itself is not built here.
using System;
using System.Globalization;
using System.IO;
using Cyravex.Plugin;
using Cyravex.Shared.FeatureFlag;
using Desktop.Plugin;
using Moq;
using Unity;
using Unity.Lifetime;

namespace Desktop.Plugin.Tests;

public sealed class PluginHost
{
    public UnityContainer Container { get; } = new();
    public SizerDesktopPlugin Plugin { get; } = new();
    public Mock<IFeatureService> Features { get; } = new();
    public Mock<IBackendServiceContainer> Backend { get; } = new() { DefaultValue = DefaultValue.Mock };
    public Mock<IPlatformServiceContainer> Platform { get; } = new() { DefaultValue = DefaultValue.Mock };

    /// <summary>
    /// Set when OnConfigured stopped where a module provider reaches a WPF type: the WPF runtime is not on this machine.
    /// </summary>
    public Exception ModulesWithoutWpf { get; }

    public PluginHost()
    {
        Backend.Setup(b => b.CultureProvider.GetCurrentCulture()).Returns(CultureInfo.InvariantCulture);
        var host = new UnityHost(Container);

        Plugin.Configure(host, Features.Object);
        try
        {
            Plugin.OnConfigured(host, Backend.Object, Platform.Object);
        }
        catch (FileNotFoundException e) when (e.FileName?.StartsWith("Presentation", StringComparison.Ordinal) == true
                                              || e.FileName?.StartsWith("WindowsBase", StringComparison.Ordinal) == true
                                              || e.FileName?.StartsWith("System.Xaml", StringComparison.Ordinal) == true)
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
