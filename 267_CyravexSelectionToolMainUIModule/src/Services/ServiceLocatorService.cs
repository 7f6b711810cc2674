// The program's own service locator (Cyravex.ServiceLocation) over the shell's Unity container, written from its callers.
using Cyravex.ServiceLocation;
using Unity;

namespace Cyravex.SelectionTool.MainUIModule
{
    /// <summary>
    /// The plain Resolve calls let container exceptions reach the caller, while GetService and both
    /// TryGetInstance overloads go through TryResolve and give null on a miss.
    /// </summary>
    public class ServiceLocatorService : IServiceLocator
    {
        private readonly IUnityContainer _container;

        public ServiceLocatorService(IUnityContainer container)
        {
            _container = container;
        }

        public object GetService(Type serviceType) => TryResolve(serviceType, null);

        public IEnumerable<object> GetAllInstances(Type serviceType) => _container.ResolveAll(serviceType);

        public IEnumerable<TService> GetAllInstances<TService>() => _container.ResolveAll<TService>();

        public object GetInstance(Type serviceType) => _container.Resolve(serviceType);

        public object GetInstance(Type serviceType, string key) => _container.Resolve(serviceType, key);

        public TService GetInstance<TService>() => _container.Resolve<TService>();

        public TService GetInstance<TService>(string key) => _container.Resolve<TService>(key);

        public TService TryGetInstance<TService>() => (TService)TryResolve(typeof(TService), null);

        public TService TryGetInstance<TService>(string key) => (TService)TryResolve(typeof(TService), key);

        /// <summary>Null when the type is neither registered nor buildable as a class.</summary>
        private object TryResolve(Type serviceType, string key)
        {
            // An unregistered concrete class is still tried, because Unity can build it from its
            // constructor; an unregistered interface or abstract type cannot be built, so it
            // returns null without trying. Example: TryGetInstance of an unregistered interface
            // gives null, while an unregistered class with resolvable constructor arguments is
            // created.
            if (!_container.IsRegistered(serviceType, key) && (serviceType.IsInterface || serviceType.IsAbstract))
            {
                return null;
            }

            try
            {
                return _container.Resolve(serviceType, key);
            }
            catch (ResolutionFailedException)
            {
                return null;
            }
        }
    }
}
