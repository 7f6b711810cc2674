// The Sinumerik configurators' questions and hints as program popups (missing from the first commit), shown through
// the program's popup service; the texts are program texts of the ids named below.
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.Views.Popups;
using Cyravex.Base.Services;
using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Services
{
    /// <summary>
    /// A question counts as confirmed only when the user answers Yes. Each popup reads "id.Title" and
    /// "id.Message"; the delete question takes its id from the caller's context id.
    /// </summary>
    public class SinumerikPopupService : ISinumerikPopupService
    {
        private readonly IPopupService _popupService;
        private readonly ILocalizationService _localizationService;

        /// <summary>
        /// The structured context is not needed to show these popups; the modules pass it in.
        /// </summary>
        public SinumerikPopupService(IPopupService popupService, ILocalizationService localizationService,
                                     IStructuredContextService structuredContextService)
        {
            _popupService = popupService;
            _localizationService = localizationService;
        }

        public bool RequestAxisChangeAcknowledgement() => Ask("Sinumerik.Popup.AxisChange");

        public bool RequestCatalogAcknowledgement() => Ask("Sinumerik.Popup.CatalogChange");

        public bool RequestPanelAcknowledgement() => Ask("Sinumerik.Popup.PanelChange");

        public bool CanChangeCncSoftware() => Ask("Sinumerik.Popup.CncSoftwareChange");

        public void ShowArticleComparison(CompareWrapperViewModel compareWrapperViewModel)
        {
            _popupService.ShowModal<CompareView>(compareWrapperViewModel);
        }

        public bool RequestDeleteAcknowledgement(string contextId) => Ask(contextId);

        /// <summary>
        /// The message lists the given order numbers, one a line, below the question.
        /// </summary>
        public bool RequestDeleteAcknowledgement(string contextId, params string[] mlfbs)
        {
            var message = Text(contextId + ".Message");
            if (mlfbs != null && mlfbs.Any())
            {
                message += "\n\n" + string.Join("\n", mlfbs);
            }

            return Ask(Text(contextId + ".Title"), message);
        }

        public void ShowMotionControlDisclaimer() => Inform("Sinumerik.Popup.MotionControlDisclaimer");

        public void ShowEcoPackageHint() => Inform("Sinumerik.Popup.EcoPackageHint");

        private bool Ask(string id) => Ask(Text(id + ".Title"), Text(id + ".Message"));

        private bool Ask(string title, string message) =>
            _popupService.ShowMessage(title, message, PopupButtons.YesNo, PopupIcon.Question).ResultState == PopupCloseStates.Yes;

        private void Inform(string id) =>
            _popupService.ShowMessage(Text(id + ".Title"), Text(id + ".Message"), PopupButtons.Ok, PopupIcon.Information);

        private string Text(string id) => _localizationService.GetProgramText(id).Text;
    }
}
