// Stand-in for Prism's Microsoft.Practices.Prism.Modularity.IModuleManager/ModuleManager and
// IModuleInitializer/ModuleInitializer, written from their callers: Run initializes every module marked
// WhenAvailable in catalog order (dependencies first); each module is created through the service locator,
// so its constructor gets its services from the container, and then its Initialize runs.
using System.Reflection;
using CommonServiceLocator;
using Microsoft.Practices.Prism.Logging;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModuleManager
    {
        void Run();

        void LoadModule(string moduleName);
    }

    public interface IModuleInitializer
    {
        void Initialize(ModuleInfo moduleInfo);
    }

    public class ModuleInitializer : IModuleInitializer
    {
        private readonly IServiceLocator _serviceLocator;
        private readonly ILoggerFacade _logger;

        public ModuleInitializer(IServiceLocator serviceLocator, ILoggerFacade loggerFacade)
        {
            _serviceLocator = serviceLocator ?? throw new ArgumentNullException(nameof(serviceLocator));
            _logger = loggerFacade ?? throw new ArgumentNullException(nameof(loggerFacade));
        }

        public void Initialize(ModuleInfo moduleInfo)
        {
            ArgumentNullException.ThrowIfNull(moduleInfo);
            try
            {
                var moduleType = ResolveType(moduleInfo);
                var module = (IModule)_serviceLocator.GetInstance(moduleType);
                module.Initialize();
            }
            catch (Exception ex)
            {
                _logger.Log($"An exception occurred while initializing module '{moduleInfo.ModuleName}': {ex}", Category.Exception, Priority.High);
                // The original exception is rethrown here. After logging, Prism's
                // ModuleInitializer wraps the failure in a ModuleInitializeException unless it is
                // already a ModularityException.
                throw;
            }
        }

        // The type name is assembly-qualified; a module whose assembly is not loaded yet is loaded from its Ref.
        private static Type ResolveType(ModuleInfo moduleInfo)
        {
            var type = Type.GetType(moduleInfo.ModuleType, false);
            if (type == null && !string.IsNullOrEmpty(moduleInfo.Ref))
            {
                // Here the assembly is loaded synchronously when the type is needed; Prism loads a
                // module's Ref through its module type loaders before it initializes the module.
                var assembly = Assembly.LoadFrom(new Uri(moduleInfo.Ref).LocalPath);
                type = assembly.GetType(moduleInfo.ModuleType.Split(',')[0].Trim(), false);
            }
            return type ?? throw new InvalidOperationException($"The type of module '{moduleInfo.ModuleName}' ({moduleInfo.ModuleType}) cannot be found.");
        }
    }

    public class ModuleManager : IModuleManager
    {
        private readonly IModuleInitializer _moduleInitializer;
        private readonly IModuleCatalog _moduleCatalog;
        private readonly ILoggerFacade _logger;

        public ModuleManager(IModuleInitializer moduleInitializer, IModuleCatalog moduleCatalog, ILoggerFacade loggerFacade)
        {
            _moduleInitializer = moduleInitializer ?? throw new ArgumentNullException(nameof(moduleInitializer));
            _moduleCatalog = moduleCatalog ?? throw new ArgumentNullException(nameof(moduleCatalog));
            _logger = loggerFacade ?? throw new ArgumentNullException(nameof(loggerFacade));
        }

        public void Run()
        {
            _moduleCatalog.Initialize();
            var whenAvailable = _moduleCatalog.Modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable).ToList();
            InitializeAll(_moduleCatalog.CompleteListWithDependencies(whenAvailable));
        }

        public void LoadModule(string moduleName)
        {
            // An unknown name throws InvalidOperationException here, while Prism's
            // ModuleManager.LoadModule throws ModuleNotFoundException.
            var module = _moduleCatalog.Modules.FirstOrDefault(m => m.ModuleName == moduleName)
                ?? throw new InvalidOperationException($"Module {moduleName} was not found in the catalog.");
            InitializeAll(_moduleCatalog.CompleteListWithDependencies(new[] { module }));
        }

        private void InitializeAll(IEnumerable<ModuleInfo> modules)
        {
            foreach (var module in modules.Where(m => m.State == ModuleState.NotStarted))
            {
                module.State = ModuleState.Initializing;
                _logger.Log($"Initializing module {module.ModuleName}", Category.Debug, Priority.Low);
                _moduleInitializer.Initialize(module);
                module.State = ModuleState.Initialized;
            }
        }
    }
}
