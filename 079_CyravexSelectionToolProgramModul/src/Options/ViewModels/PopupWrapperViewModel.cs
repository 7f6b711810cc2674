/*
 * Popup view model handed to ShowModal that exposes the master view model as OptionsPresenter for
 * the popup's content.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.ViewModels
{
    using Windows.Prism.Popup;

    internal class PopupWrapperViewModel : BasePopupViewModel
    {
        public PopupWrapperViewModel(MasterViewModel optionsPresenter)
        {
            OptionsPresenter = optionsPresenter;
        }

        public MasterViewModel OptionsPresenter { get; set; }
    }
}
