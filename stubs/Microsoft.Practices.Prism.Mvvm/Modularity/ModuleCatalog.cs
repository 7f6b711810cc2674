// Stand-in for Prism's Microsoft.Practices.Prism.Modularity.IModuleCatalog and ModuleCatalog, written from their
// callers: holds the module descriptions in the order they were added, checks names are unique and orders a
// module after the modules it depends on.
namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModuleCatalog
    {
        IEnumerable<ModuleInfo> Modules { get; }

        void AddModule(ModuleInfo moduleInfo);

        void Initialize();

        IEnumerable<ModuleInfo> CompleteListWithDependencies(IEnumerable<ModuleInfo> modules);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<ModuleInfo> _modules = new List<ModuleInfo>();

        public IEnumerable<ModuleInfo> Modules => _modules;

        public virtual void AddModule(ModuleInfo moduleInfo)
        {
            ArgumentNullException.ThrowIfNull(moduleInfo);
            _modules.Add(moduleInfo);
        }

        public virtual void Initialize()
        {
            // Only duplicate names are checked here, and the check throws
            // InvalidOperationException. Prism's ModuleCatalog.Initialize throws
            // DuplicateModuleException and also validates the dependency graph; this stub leaves
            // cycles and unknown dependencies to CompleteListWithDependencies.
            var duplicate = _modules.GroupBy(m => m.ModuleName).FirstOrDefault(g => g.Count() > 1);
            if (duplicate != null)
            {
                throw new InvalidOperationException($"A duplicated module with name {duplicate.Key} has been found by the loader.");
            }
        }

        /// <summary>The given modules plus everything they depend on, each one after its dependencies.</summary>
        public virtual IEnumerable<ModuleInfo> CompleteListWithDependencies(IEnumerable<ModuleInfo> modules)
        {
            var byName = _modules.ToDictionary(m => m.ModuleName);
            var result = new List<ModuleInfo>();
            var visiting = new HashSet<string>();
            void Visit(ModuleInfo module)
            {
                if (result.Contains(module))
                {
                    return;
                }
                if (!visiting.Add(module.ModuleName))
                {
                    throw new InvalidOperationException($"A cyclic dependency was found around module {module.ModuleName}.");
                }
                foreach (var dependency in module.DependsOn)
                {
                    if (!byName.TryGetValue(dependency, out var required))
                    {
                        throw new InvalidOperationException($"Module {module.ModuleName} depends on {dependency}, which is not in the catalog.");
                    }
                    Visit(required);
                }
                result.Add(module);
            }
            foreach (var module in modules)
            {
                Visit(module);
            }
            return result;
        }
    }
}
