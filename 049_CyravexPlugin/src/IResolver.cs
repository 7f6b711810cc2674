using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Interface for service resolution
    /// </summary>
    [PublicAPI]
    public interface IResolver
    {
        /// <summary>
        /// Resolve the interface 
        /// </summary>
        TInterface Resolve<TInterface>();

        /// <summary>
        /// Returns null if interface could not be resolved
        /// </summary>
        TInterface? TryResolve<TInterface>();
    }
}
