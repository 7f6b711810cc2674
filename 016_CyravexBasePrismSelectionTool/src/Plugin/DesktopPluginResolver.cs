/*
 * Layers a private Unity container over another resolver. Registrations made through this object
 * go only into the private container. Resolution tries the private container first and falls back
 * to the wrapped resolver. RegisterInstance and Replace register in the same way, so a later
 * instance overrides an earlier one for the same interface.
 */
using System;
using Cyravex.Plugin;
using Cyravex.Windows.Prism;
using Microsoft.Practices.Prism.UnityExtensions;
using Microsoft.Practices.Unity;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class DesktopPluginResolver : IResolver
    {
        private readonly IResolver _wrappedResolver;

        private readonly IUnityContainer _internalContainer;

        public DesktopPluginResolver(IResolver resolver)
        {
            _internalContainer = new UnityContainer();

            _wrappedResolver = resolver;
        }

        public void RegisterGlobal<TInterface, TImplementation>() where TImplementation : TInterface
        {
            _internalContainer.RegisterType(typeof(TInterface), typeof(TImplementation));
        }

        public void RegisterInstance<TInterface>(TInterface instance)
        {
            _internalContainer.RegisterInstance(typeof(TInterface), instance);
        }

        public void Replace<TInterface>(TInterface impl)
        {
            _internalContainer.RegisterInstance(typeof(TInterface), impl);
        }

        public TInterface Resolve<TInterface>()
        {
            // A type registered here that throws while resolving falls through to the wrapped
            // resolver, and the exception is not propagated.
            try
            {
                if (_internalContainer.IsRegistered<TInterface>())
                    return _internalContainer.Resolve<TInterface>();
            }
            catch (Exception)
            {
            }

            return _wrappedResolver.Resolve<TInterface>();
        }

        public TInterface TryResolve<TInterface>()
        {
            // Types not registered privately are handed to the wrapped resolver's own TryResolve.
            if (_internalContainer.IsRegistered<TInterface>())
                return _internalContainer.TryResolve<TInterface>();

            return _wrappedResolver.TryResolve<TInterface>();
        }
    }
}
