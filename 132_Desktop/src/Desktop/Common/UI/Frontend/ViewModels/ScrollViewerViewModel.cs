/*
 * Wraps another view model with a background brush and forwards Initialize and Deinitialize to it,
 * so the hosted model's lifecycle follows the wrapper's.
 */
using Microsoft.Practices.Prism.Mvvm;
using System.Windows.Media;

namespace Desktop.Common.UI.Frontend.ViewModels
{
    public class ScrollViewerViewModel : BindableBase, IViewModel
    {
        public ScrollViewerViewModel(IViewModel hostedViewModel, SolidColorBrush background = null)
        {
            this.HostedViewModel = hostedViewModel;
            // Without a brush argument, the background is a new white brush.
            this.Background = background ?? new SolidColorBrush(Colors.White);
        }

        public IViewModel HostedViewModel { get; }
        public SolidColorBrush Background { get; }

        public void Initialize()
        {
            this.HostedViewModel.Initialize();
        }

        public void Deinitialize()
        {
            HostedViewModel.Deinitialize();
        }
    }
}
