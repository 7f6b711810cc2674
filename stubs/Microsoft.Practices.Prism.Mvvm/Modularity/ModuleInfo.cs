// Stand-in for Prism's Microsoft.Practices.Prism.Modularity module description types (IModule, ModuleInfo,
// InitializationMode, ModuleState), written from their callers.
using System.Collections.ObjectModel;

namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }

    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand
    }

    public enum ModuleState
    {
        NotStarted,
        LoadingTypes,
        ReadyForInitialization,
        Initializing,
        Initialized
    }

    public class ModuleInfo
    {
        public ModuleInfo()
            : this(null, null)
        {
        }

        public ModuleInfo(string name, string type, params string[] dependsOn)
        {
            ModuleName = name;
            ModuleType = type;
            DependsOn = new Collection<string>(dependsOn?.ToList() ?? new List<string>());
        }

        public string ModuleName { get; set; }

        /// <summary>Assembly-qualified name of the IModule type.</summary>
        public string ModuleType { get; set; }

        public Collection<string> DependsOn { get; set; }

        public InitializationMode InitializationMode { get; set; }

        /// <summary>Where the module's assembly lies (a file URI), used when its type is not loaded yet.</summary>
        public string Ref { get; set; }

        public ModuleState State { get; set; }
    }
}
