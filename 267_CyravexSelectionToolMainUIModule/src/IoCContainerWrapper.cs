/*
 * Adapts a Unity container to the IIoCContainerWrapper contract, passing each registration and
 * resolution call on to the container given to the constructor.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Plugin;
using Microsoft.Practices.Prism.UnityExtensions;
using Microsoft.Practices.Unity;


// ReSharper disable once CheckNamespace
namespace Cyravex.SelectionTool.MainUIModule
{
    internal class IoCContainerWrapper : IIoCContainerWrapper
    {
        private readonly IUnityContainer _container;



        public IoCContainerWrapper(IUnityContainer container)
        {
            _container = container;
        }


        /// <summary>
        /// ContainerControlledLifetimeManager makes the container create one TImplementation and
        /// return it for every later resolve of TInterface.
        /// </summary>
        public void RegisterGlobal<TInterface, TImplementation>()
            where TImplementation : class, TInterface
            where TInterface : class
        {
            _container.RegisterType<TInterface, TImplementation>(new ContainerControlledLifetimeManager());
        }


        public void RegisterInstance<TInterface>(TInterface instance)
            where TInterface : class
        {
            _container.RegisterInstance(typeof(TInterface), instance, new ContainerControlledLifetimeManager());
        }


        /// <summary>
        /// Uses the same container-controlled lifetime as RegisterGlobal, so it also yields one
        /// instance per container.
        /// </summary>
        public void RegisterPerUser<TInterface, TImplementation>()
            where TImplementation : class, TInterface
            where TInterface : class
        {
            _container.RegisterType<TInterface, TImplementation>(new ContainerControlledLifetimeManager());
        }


        public TInterface Resolve<TInterface>()
        {
            return _container.Resolve<TInterface>();
        }


        /// <summary>
        /// Prism's Unity extension returns the default value instead of throwing when the type
        /// cannot be resolved.
        /// </summary>
        public TInterface TryResolve<TInterface>()
        {
            return _container.TryResolve<TInterface>();
        }


        /// <summary>
        /// Registers under the name id, so it is found by that name rather than as the unnamed
        /// default.
        /// </summary>
        public void RegisterInstance<T>(string id, T instance)
        {
            _container.RegisterInstance(id, instance);
        }
    }
}
