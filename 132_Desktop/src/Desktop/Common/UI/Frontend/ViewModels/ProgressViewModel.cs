/*
 * An empty bindable view model with no state or behavior of its own.
 */
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.Frontend.ViewModels
{
    public class ProgressViewModel : BindableBase
    {
        public ProgressViewModel()
        {
        }
    }
}
