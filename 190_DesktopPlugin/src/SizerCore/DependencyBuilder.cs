/*
 * Keeps a Microsoft.Extensions.DependencyInjection service collection with a provider built from
 * it, and finds a registered service by the simple name of its runtime class.
 */
using System;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace Desktop.Plugin.SizerCore
{
    internal partial class DependencyBuilder
    {
        private readonly IServiceCollection _netContainer;

        public IServiceProvider ServiceProvider { get; private set; }

        public DependencyBuilder()
        {
            _netContainer = new ServiceCollection();

            // Builds a provider at once so ServiceProvider is usable right after construction,
            // even with nothing registered.
            UpdateServiceProvider();
        }

        private void UpdateServiceProvider()
        {
            // A built provider does not see later additions to the collection, so this must run
            // again after registering.
            ServiceProvider = _netContainer.BuildServiceProvider();
        }

        private IType GetServiceByName<IType>(string name)
        {
            // Matching is exact and case-sensitive on the class name without namespace; the first
            // match wins, or default when none matches.
            return ServiceProvider.GetServices<IType>().FirstOrDefault(x => x.GetType().Name.Equals(name));
        }
    }
}
