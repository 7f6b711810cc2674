/*
 * Backs the info button beside a property grid header. Its command looks up the item's TextId and
 * Description as text ids and shows both in a modal popup.
 */
using System.Windows.Input;
using Cyravex.Text;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Popups;
using Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Views.Popups;
using Cyravex.Windows.Controls.PropertyGrid;
using Cyravex.Windows.Prism;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.ViewModels.Properties;

// Keep up to date with DistributionAutomation PropertyInfoViewModel
internal class PropertyInfoViewModel:ViewModelBase
{

    #region Private

    private readonly PropertyGridItemNotificationObject _forProperty;
    private readonly IPopupService _popupService;
    private readonly ITextProvider<string> _programTextProvider;

    #endregion Private

    #region Public

    public PropertyInfoViewModel(PropertyGridItemNotificationObject forProperty, IPopupService popupService, ITextProvider<string> programTextProvider)
    {
        _forProperty = forProperty;
        _popupService = popupService;
        _programTextProvider = programTextProvider;
        // The can-execute check reads the item's Description each time it is evaluated, so the
        // button is disabled while the description is empty.
        OpenInfoPopUpCommand =
            new DelegateCommand(OpenInfoPopUpExecute, () => !string.IsNullOrEmpty(forProperty.Description));
    }

    private void OpenInfoPopUpExecute()
    {
        // Both TextId and Description are used as keys for the text provider, not as display text.
        var header = _programTextProvider.GetText(_forProperty.TextId);
        var description = _programTextProvider.GetText(_forProperty.Description);

       
        var vm = new PropertyInfoPopUpViewModel(header, description);
        // If no popup service is present, nothing is shown.
        _popupService?.ShowModal<PropertyInfoPopUpView>(vm);
    }

    #endregion Public

    #region ICommand

    public ICommand OpenInfoPopUpCommand { get; }

    #endregion ICommand
}
