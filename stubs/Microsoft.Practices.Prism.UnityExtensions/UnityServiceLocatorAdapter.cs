// Stand-in for Prism's Microsoft.Practices.Prism.UnityExtensions.UnityServiceLocatorAdapter, written from its
// callers: lets the CommonServiceLocator locator (ServiceLocator.Current) resolve from the Unity container.
using CommonServiceLocator;
using Unity;

namespace Microsoft.Practices.Prism.UnityExtensions
{
    public class UnityServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly IUnityContainer _unityContainer;

        public UnityServiceLocatorAdapter(IUnityContainer unityContainer)
        {
            _unityContainer = unityContainer;
        }

        protected override object DoGetInstance(Type serviceType, string key) => _unityContainer.Resolve(serviceType, key);

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => _unityContainer.ResolveAll(serviceType);
    }
}
