/*
 * Shows popups and asks for confirmations. Each Request method and CanChangeCncSoftware returns a
 * bool answer, while the Show methods return nothing. RequestDeleteAcknowledgement can also take
 * mlfbs along with its context identifier.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Services
{
    public interface ISinumerikPopupService
    {
        bool RequestAxisChangeAcknowledgement();

        bool RequestCatalogAcknowledgement();

        void ShowArticleComparison(CompareWrapperViewModel compareWrapperViewModel);

        bool RequestDeleteAcknowledgement(string contextId);

        bool RequestDeleteAcknowledgement(string contextId, params string[] mlfbs);

        bool CanChangeCncSoftware();

        void ShowMotionControlDisclaimer();

        void ShowEcoPackageHint();
    }
}
