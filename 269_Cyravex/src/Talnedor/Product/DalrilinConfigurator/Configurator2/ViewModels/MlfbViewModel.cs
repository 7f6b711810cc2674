/*
 * Represents one article number in a list. It tracks membership in a compare selection shared with
 * other items and exposes a NeedsAuxiliarySwitch flag that is asked of the manager on each read.
 * Refresh subscribes to the manager's Changed event so bindings re-read that flag; Reset
 * unsubscribes.
 */
using System;
using Cyravex.Product.Dalrilin.Configurator;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Configurator2.ViewModels
{
    internal class MlfbViewModel : ViewModelBase
    {
        private readonly CompareSelector<MlfbViewModel> _compareSelector;
        private readonly IManager _manager;
        private string _mlfb;

        public MlfbViewModel(CompareSelector<MlfbViewModel> compareSelector, string mlfb, IManager manager)
        {
            _compareSelector = compareSelector;
            _manager = manager;
            Mlfb = mlfb;
        }

        public bool IsCompareItem
        {
            get => _compareSelector.Contains(this);
            set
            {
                // True adds the item and false removes it from the shared selector; the
                // notification is raised even when membership didn't change.
                if (value is true)
                {
                    _compareSelector.Add(this);
                }
                else
                {
                    _compareSelector.Remove(this);
                }

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Plain property; changes raise no notification.
        /// </summary>
        public bool IsSelected { get; set; }

        public string Mlfb
        {
            get => _mlfb;
            set
            {
                if (_mlfb == value)
                {
                    return;
                }

                _mlfb = value;
                OnPropertyChanged();
            }
        }

        public bool NeedsAuxiliarySwitch => _manager.NeedAuxiliarySwitch(Mlfb);

        public override void Reset()
        {
            _manager.Changed -= OnChanged;
            base.Reset();
        }

        private void OnChanged(object? sender, EventArgs e)
        {
            OnPropertyChanged(nameof(NeedsAuxiliarySwitch));
        }

        public override void Refresh()
        {
            // Removing the handler before adding it keeps a single subscription across repeated
            // Refresh calls.
            _manager.Changed -= OnChanged;
            _manager.Changed += OnChanged;
            base.Refresh();
        }
    }
}
