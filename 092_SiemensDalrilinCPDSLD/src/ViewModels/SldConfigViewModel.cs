using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Siemens.Dalrilin.CPD.SLD.ViewModels
{
    /// <summary>
    /// Base class for infeed and main circuit view models where we need to hold a collection of sld components and their connections.
    /// </summary>
    public class SldConfigViewModel : SldViewModelBase
    {
        /// <summary>
        /// Refreshes only the components. Connections are not refreshed.
        /// </summary>
        public override void Refresh()
        {
            foreach (var vm in ComponentCollection)
            {
                vm.Refresh();
            }
        }

        public ObservableCollection<SldViewModelBase> ComponentCollection { get; } = new ObservableCollection<SldViewModelBase>();

        public ObservableCollection<ConnectionViewModel> ConnectionCollection { get; } = new ObservableCollection<ConnectionViewModel>();

        /// <summary>
        /// Only components that implement IDisposable are disposed. Both collections are then
        /// emptied, so the view drops its items.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                foreach (var disposableComponent in ComponentCollection.OfType<IDisposable>())
                {
                    disposableComponent.Dispose();
                }
                ComponentCollection.Clear();
                ConnectionCollection.Clear();
            }
        }
    }
}
