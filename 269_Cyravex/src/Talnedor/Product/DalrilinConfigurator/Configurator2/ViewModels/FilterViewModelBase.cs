/*
 * Base for filter view models that hold a FilterDefinition; subclasses replace it through the
 * abstract UpdateDefinition.
 */
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
    internal abstract class FilterViewModelBase : ViewModelBase
    {
        protected FilterViewModelBase(FilterDefinition definition)
        {
            Definition = definition;
        }

        public FilterDefinition Definition { get; protected set; }

        public abstract void UpdateDefinition(FilterDefinition filter);
    }
}
