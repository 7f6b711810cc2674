// Stand-in for Prism's Microsoft.Practices.Prism.UnityExtensions.UnityBootstrapper, written from its callers
// (267 BootstrapperBase): Run creates the logger, the Unity container and the module catalog, then calls
// ConfigureContainer, ConfigureModuleCatalog, ConfigureServiceLocator, CreateShell (+ InitializeShell) and
// InitializeModules, in that order. The default configuration registers the Prism services as singletons.
using System.Windows;
using CommonServiceLocator;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;

namespace Microsoft.Practices.Prism.UnityExtensions
{
    public abstract class UnityBootstrapper
    {
        private bool _useDefaultConfiguration = true;

        public IUnityContainer Container { get; protected set; }

        protected ILoggerFacade Logger { get; set; }

        protected IModuleCatalog ModuleCatalog { get; set; }

        protected DependencyObject Shell { get; set; }

        public void Run() => Run(true);

        public virtual void Run(bool runWithDefaultConfiguration)
        {
            _useDefaultConfiguration = runWithDefaultConfiguration;
            Logger = CreateLogger() ?? throw new InvalidOperationException("CreateLogger returned null.");
            Logger.Log("Creating Unity container", Category.Debug, Priority.Low);
            Container = CreateContainer() ?? throw new InvalidOperationException("CreateContainer returned null.");
            // Here the catalog is created after the container and configured after
            // ConfigureContainer, so an override of ConfigureModuleCatalog can use Container.
            // Prism's UnityBootstrapper creates and configures the catalog before it creates the
            // container.
            ModuleCatalog = CreateModuleCatalog() ?? throw new InvalidOperationException("CreateModuleCatalog returned null.");
            Logger.Log("Configuring the Unity container", Category.Debug, Priority.Low);
            ConfigureContainer();
            Logger.Log("Configuring module catalog", Category.Debug, Priority.Low);
            ConfigureModuleCatalog();
            Logger.Log("Configuring ServiceLocator singleton", Category.Debug, Priority.Low);
            ConfigureServiceLocator();
            Logger.Log("Creating the shell", Category.Debug, Priority.Low);
            Shell = CreateShell();
            if (Shell != null)
            {
                RegionManager.SetRegionManager(Shell, Container.Resolve<IRegionManager>());
                RegionManager.UpdateRegions();
                InitializeShell();
            }
            if (Container.IsRegistered<IModuleManager>())
            {
                Logger.Log("Initializing modules", Category.Debug, Priority.Low);
                InitializeModules();
            }
            Logger.Log("Bootstrapper sequence completed", Category.Debug, Priority.Low);
        }

        protected virtual ILoggerFacade CreateLogger() => new TextLogger();

        protected virtual IUnityContainer CreateContainer() => new UnityContainer();

        protected virtual IModuleCatalog CreateModuleCatalog() => new ModuleCatalog();

        protected virtual void ConfigureContainer()
        {
            Container.RegisterInstance(Logger);
            Container.RegisterInstance(ModuleCatalog);
            // Only the services below are registered by default. Prism also registers its region
            // adapter mappings, region view registry and region behavior factory, and its Run
            // configures region adapters and behaviors before it creates the shell.
            if (_useDefaultConfiguration)
            {
                RegisterTypeIfMissing(typeof(IServiceLocator), typeof(UnityServiceLocatorAdapter), true);
                RegisterTypeIfMissing(typeof(IModuleInitializer), typeof(ModuleInitializer), true);
                RegisterTypeIfMissing(typeof(IModuleManager), typeof(ModuleManager), true);
                RegisterTypeIfMissing(typeof(IRegionManager), typeof(RegionManager), true);
                RegisterTypeIfMissing(typeof(IEventAggregator), typeof(EventAggregator), true);
            }
        }

        protected virtual void ConfigureModuleCatalog()
        {
        }

        protected virtual void ConfigureServiceLocator()
        {
            ServiceLocator.SetLocatorProvider(() => Container.Resolve<IServiceLocator>());
        }

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeShell()
        {
        }

        protected virtual void InitializeModules()
        {
            Container.Resolve<IModuleManager>().Run();
        }

        protected void RegisterTypeIfMissing(Type fromType, Type toType, bool registerAsSingleton)
        {
            if (Container.IsRegistered(fromType))
            {
                Logger.Log($"Type {fromType.Name} was already registered by the application. Skipping...", Category.Debug, Priority.Low);
            }
            else if (registerAsSingleton)
            {
                Container.RegisterType(fromType, toType, new ContainerControlledLifetimeManager());
            }
            else
            {
                Container.RegisterType(fromType, toType);
            }
        }
    }
}
