using JetBrains.Annotations;

namespace Cyravex.Plugin
{
    /// <summary>
    /// Interface for IoC container
    /// </summary>
    [PublicAPI]
    public interface IIoCContainer
    {
        /// <summary>
        /// Register a global interface
        /// </summary>
        void RegisterGlobal<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface;

        /// <summary>
        /// Register a per user type
        /// </summary>
        void RegisterPerUser<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface;

        /// <summary>
        /// Register a global instance for the provided interface
        /// </summary>
        void RegisterInstance<TInterface>(TInterface instance) where TInterface : class;
    }
}
