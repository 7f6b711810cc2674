using System;
using System.Collections.Generic;

namespace Cyravex.ServiceLocation
{
    /// <summary>
    /// This interface defines a Service Locator that uses the Common Service Locator library.
    /// </summary>
    public interface IServiceLocator : IServiceProvider
    {
        /// <summary>
        /// Returns every registered instance of the service type.
        /// </summary>
        IEnumerable<object> GetAllInstances(Type serviceType);

        IEnumerable<TService> GetAllInstances<TService>();

        object GetInstance(Type serviceType);

        /// <summary>
        /// Resolves the instance registered under the given key.
        /// </summary>
        object GetInstance(Type serviceType, string key);

        TService GetInstance<TService>();

        TService GetInstance<TService>(string key);

        /// <summary>
        /// Resolving variant named as a try, taking the type argument alone.
        /// </summary>
        TService TryGetInstance<TService>();

        TService TryGetInstance<TService>(string key);
    }
}
