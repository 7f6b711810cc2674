/*
 * Registers the feature-toggle state and the configuration engines in the builder's service
 * collection, and provides the registration helpers the builder uses. Each helper adds a
 * descriptor and then calls UpdateServiceProvider, and the build methods read ServiceProvider
 * right after registering, so registrations happen in the order shown. If
 * BuildFeatureToggleDependencies has not run before BuildConfigurationEngineDependencies, the
 * engines are built with an empty feature dictionary.
 */
using Cyravex.Shared.FeatureFlag;
using Microsoft.Extensions.DependencyInjection;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.ConfigurationEngineResolver;
using Shared.Common.Infrastructure.ConfigurationEngineProxy;
using Shared.Plugin.Features;
using Shared.Plugin.SizerCore;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Logging.Interfaces;

namespace Desktop.Plugin.SizerCore
{
    // ReSharper disable HeapView.DelegateAllocation
    internal partial class DependencyBuilder
    {
        // Partial class; _netContainer, ServiceProvider and UpdateServiceProvider are declared in its other part.
        public DependencyBuilder BuildFeatureToggleDependencies(IFeatureService featureService)
        {
            IFeatureToggleState featureToggleState = new FeatureToggleState(featureService);
            RegisterInstance(featureToggleState);
            return this;
        }

        internal DependencyBuilder BuildConfigurationEngineDependencies()
        {
            // When IFeatureToggleState is not registered, GetService returns null and the ??
            // fallback gives an empty dictionary instead. The same dictionary object is passed to
            // all three engines.
            IDictionary<string,bool> featureDictionary = ServiceProvider.GetService<IFeatureToggleState>()?.ToDictionary() ?? new Dictionary<string,bool>();

            MitaNia.SizerAdapter.Configurator FortisConfigurationEngine = new(ServiceProvider.GetService<ISizerLogging>(), featureDictionary);
            RegisterInstance(FortisConfigurationEngine);

            Bravaza.ECS.SizerAdapter.Configurator ECSConfigurationEngine = new(ServiceProvider.GetService<ISizerLogging>(), featureDictionary);
            RegisterInstance(ECSConfigurationEngine);

            Shared.Common.Infrastructure.ConfigurationEngine.SizerConfigurationEngine SinamicsConfigurationEngine = new(ServiceProvider.GetService<ISizerLogging>(), featureDictionary);
            RegisterInstance(SinamicsConfigurationEngine);

            // The keys are the enum member names of ConfigurationEngines. The values are read back
            // from the provider, where each engine was registered under its concrete class,
            // because RegisterInstance infers TInterface from the variable's declared type.
            Dictionary<string, IConfigurator> availableConfigurationEngines = new()
            {
                { ConfigurationEngines.MLFW.ToString(), ServiceProvider.GetService<MitaNia.SizerAdapter.Configurator>() },
                { ConfigurationEngines.Bravaza.ToString(), ServiceProvider.GetService<Bravaza.ECS.SizerAdapter.Configurator>() },
                { ConfigurationEngines.Sizer.ToString(), ServiceProvider.GetService<Shared.Common.Infrastructure.ConfigurationEngine.SizerConfigurationEngine>() }
            };

            IConfigurationEngineResolver configurationEngineResolver = new ConfigurationEngineResolver(ServiceProvider.GetService<IDBAdapterForSysConstr>(), availableConfigurationEngines);
            RegisterInstance(configurationEngineResolver);

            // This is registered as IConfigurator, so a request for IConfigurator returns this
            // ConfigurationProvider, which is built on the resolver registered just above.
            IConfigurator configurationJobDispatcher = new ConfigurationProvider(ServiceProvider.GetService<IConfigurationEngineResolver>());
            RegisterInstance(configurationJobDispatcher);

            return this;
        }

        private void RegisterSingletonType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            _netContainer.AddSingleton<TFrom, TTo>();
            UpdateServiceProvider();
        }

        private void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom
        {
            _netContainer.AddTransient<TFrom, TTo>();
            UpdateServiceProvider();
        }


        public DependencyBuilder RegisterInstance<TInterface>(TInterface instance)
        {
            // Registers the object as a singleton under typeof(TInterface), so every resolution of
            // that type returns this same instance. If the same type is registered again,
            // GetService returns the later registration.
            _netContainer.AddSingleton(typeof(TInterface), instance);
            UpdateServiceProvider();
            return this;
        }
    }
}
