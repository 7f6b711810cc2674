/*
 * Empty popup model; all its behaviour comes from BasePopupViewModel.
 */
using Cyravex.Windows.Prism.Popup;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.ViewModels.Import.Popups
{
    public class LoadFileErrorPopupViewModel : BasePopupViewModel
    {
    }
}
