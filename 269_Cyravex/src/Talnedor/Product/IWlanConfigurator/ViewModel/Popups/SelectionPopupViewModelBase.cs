/*
 * Popup wrapper around a composition view model, with a header localized through the core's text
 * component. Closing resets and disposes the composition and drops the reference before the base
 * close runs.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.ViewModels;
using Cyravex.Talnedor.Product.IWlanConfigurator.Model;
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Product.IWlanConfigurator.ViewModel.Popups
{
    internal class SelectionPopupViewModelBase : BasePopupViewModel
    {
        public SelectionPopupViewModelBase(CompositionViewModel compositionViewModel, ServiceWrapper serviceWrapper, string header)
        {
            // A null or empty header key leaves Header null instead of looking up a text.
            if (!string.IsNullOrEmpty(header))
            {
                Header = compositionViewModel.Core.TextAppComponent.GetText(header);
            }
            CompositionViewModel = compositionViewModel;
        }

        public CompositionViewModel CompositionViewModel { get; set; }

        public string Header { get; set; }

        protected override void OnCloseCommandExecute()
        {
            CompositionViewModel.Reset();
            CompositionViewModel.Dispose();
            CompositionViewModel = null;
            base.OnCloseCommandExecute();
        }
    }
}
