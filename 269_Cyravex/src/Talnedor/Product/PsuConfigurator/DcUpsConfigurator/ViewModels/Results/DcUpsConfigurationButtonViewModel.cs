/*
 * Holds the edit and remove commands for one DC UPS configuration button; editing may be absent,
 * removing may not.
 */
using System.Windows.Input;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Results;

internal class DcUpsConfigurationButtonViewModel : ViewModelBase
{
    public DcUpsConfigurationButtonViewModel(ICommand? editCommand, ICommand removeCommand)
    {
        EditConfigurationCommand = editCommand;
        RemoveConfigurationCommand = removeCommand;
    }

    public ICommand? EditConfigurationCommand { get; }
    public ICommand RemoveConfigurationCommand { get; }
}
