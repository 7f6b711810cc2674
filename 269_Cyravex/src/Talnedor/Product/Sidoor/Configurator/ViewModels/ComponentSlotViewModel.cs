/*
 * Wraps one component Slot for binding, exposing its selected article, article number, text keys
 * built from the slot name, enabled and empty state, and accessory count. All of these are
 * computed from the slot when read, so Refresh re-raises change notifications for them after the
 * slot has changed.
 */
using System.Linq;
using Cyravex.Talnedor.Product.Sidoor.Core.Models;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.Sidoor.Configurator.ViewModels
{
    internal class ComponentSlotViewModel : ViewModelBase
    {
        internal Slot ComponentSlot;

        public ComponentSlotViewModel(Slot componentSlot)
        {
            ComponentSlot = componentSlot;
        }

        /// <summary>
        /// Zero when there is no slot or the slot is empty; otherwise the number of accessories on
        /// the selected article.
        /// </summary>
        public int AccessoriesCount => ComponentSlot != null && !ComponentSlot.IsEmpty() ? ComponentSlot.SelectedArticle.Accessories.Count() : 0;

        public Article Article => ComponentSlot?.SelectedArticle;

        public string ComponentSlotName => "Sidoor.Component." + ComponentSlot?.Name;

        public bool IsEnabled => ComponentSlot?.IsEnabled ?? false;

        public string Articlenumber => Article?.Mlfb;

        public string SlotTextKey => "Sidoor.Type." + ComponentSlot?.Name;

        public bool IsEmpty => ComponentSlot.IsEmpty();

        private void RaisePropertiesChanged()
        {
            OnPropertyChanged("ComponentSlotName");
            OnPropertyChanged("SlotTextKey");
            OnPropertyChanged("Articlenumber");
            OnPropertyChanged("IsEmpty");
            OnPropertyChanged("IsEnabled");
            OnPropertyChanged("AccessoriesCount");
        }

        public override void Refresh()
        {
            base.Refresh();
            RaisePropertiesChanged();
        }
    }
}
