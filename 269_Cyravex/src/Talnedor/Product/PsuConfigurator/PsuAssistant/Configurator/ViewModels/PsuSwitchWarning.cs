using Cyravex.Base.Prism.SelectionTool.Plugin.Popups;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.AcknowledgedHandlers;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Plugin.Popups.Views;
using Cyravex.Base.Services;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Core;
using Cyravex.Text;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.PsuConfigurator.PsuAssistant.Configurator.ViewModels
{
    /// <summary>
    /// Is responsible for displaying a popup when the user chooses to change the power supply even though it may have been configured earlier.
    /// </summary>
    internal class PsuSwitchWarning
    {
        /// <summary>
        /// Text to display the popup title.
        /// </summary>
        public const string PsuSwitchWarningTitleId = "PsuAssistant.Popup.ChangePowerSupplyWarning.Title";

        /// <summary>
        /// Text to display the popup message.
        /// </summary>
        public const string PsuSwitchWarningMessageId = "PsuAssistant.Popup.ChangePowerSupplyWarning.Message";

        private readonly IGraph _model;
        private readonly IPopupService? _popupService;
        private readonly ITextProvider<string> _textProvider;
        private readonly IStructuredContextService _structuredContextService;

        /// <summary>
        /// Constructs the helper class.
        /// </summary>
        /// <param name="model">The current solution graph.</param>
        /// <param name="popupService">The popup service used to show the popup.</param>
        /// <param name="textProvider">To translate title and message.</param>
        /// <param name="structuredContextService">The structured context service.</param>
        public PsuSwitchWarning(IGraph model, IPopupService? popupService, ITextProvider<string> textProvider, IStructuredContextService structuredContextService)
        {
            _model = model;
            _popupService = popupService;
            _textProvider = textProvider;
            _structuredContextService = structuredContextService;
        }

        /// <summary>
        /// The acknowledged handler records the answer under the "PsuAssistant"/"PsuSwitchWarning"
        /// context.
        /// </summary>
        private bool HasUserConfirmed()
        {
            string title = _textProvider.GetText(PsuSwitchWarningTitleId);
            string message = _textProvider.GetText(PsuSwitchWarningMessageId);
            StructuredContextAcknowledgedHandler dialogResultHandler =
                new StructuredContextAcknowledgedHandler(_structuredContextService, "PsuAssistant", "PsuSwitchWarning");
            AcknowledgeableMessageBoxViewModel popupViewModel = new AcknowledgeableMessageBoxViewModel(new MessageBoxData(title, message, dialogResultHandler));

            // Only an explicit Yes counts as confirmation. A missing popup service, a null popup
            // result or any other close state all return false, so the change is refused.
            if (_popupService?.ShowModal<AcknowledgeableMessagePopup>(popupViewModel) is not { ResultState: PopupCloseStates.Yes })
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the user switches to the right option, or confirms that they want to do it.
        /// </summary>
        public bool ShouldProceed()
        {
            // Short-circuits: the popup is only shown when the graph reports a change that
            // warrants the warning; otherwise the switch proceeds without asking.
            return !ShouldShowWarning(_model) || HasUserConfirmed();
        }


        /// <summary>
        /// Checks if popup is allowed to show
        /// </summary>
        public static bool ShouldShowWarning(IGraph model)
        {
            // A missing value is treated as no warning needed.
            return StructureHelper.GetAnyChangedThatTriggersWarningWhenChangingPowerSupplyOption(model)?.Value ?? false;
        }
    }
}
