/*
 * Exposes a selection flag whose change notifications never reach subscribers, because the event
 * accessors keep no handlers.
 */
using System.ComponentModel;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels
{
    internal class ComponentBase : INotifyPropertyChanged
    {
        public bool IsSelected { get; set; }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
            }
            remove
            {
            }
        }
    }
}
