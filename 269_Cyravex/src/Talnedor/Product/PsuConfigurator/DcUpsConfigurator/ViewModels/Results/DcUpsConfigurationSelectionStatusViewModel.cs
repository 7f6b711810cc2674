/*
 * Wraps one ConfigurationType for display; Specification is set only in the constructor and never
 * changes, so it raises no notification.
 */
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;

internal class DcUpsConfigurationSelectionStatusViewModel : ViewModelBase
{
    public ConfigurationType Specification { get; }

    public DcUpsConfigurationSelectionStatusViewModel(ConfigurationType specification)
    {
        Specification = specification;
    }
}
