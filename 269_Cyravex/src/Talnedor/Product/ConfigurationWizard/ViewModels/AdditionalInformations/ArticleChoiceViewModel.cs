/*
 * Pairs one article value with a selection flag, and reports each real change of that flag in two
 * ways: a property-change notification and the SelectionStateChanged event. The event passes the
 * choice itself, so a listener can tell which entry changed.
 */
using System;
using Cyravex.Windows.Prism;

namespace Cyravex.Talnedor.Product.ConfigurationWizard.ViewModels.AdditionalInformations
{
    public class ArticleChoiceViewModel : ViewModelBase
    {
        public event Action<ArticleChoiceViewModel> SelectionStateChanged;

        bool _isSelected;

        public ArticleChoiceViewModel(ArticleValueViewModel articleValueViewModel, bool isSelected)
        {
            ArticleValueViewModel = articleValueViewModel;
            SelectionState = isSelected;
        }

        public ArticleValueViewModel ArticleValueViewModel { get; }

        public bool SelectionState
        {
            get => _isSelected;
            set
            {
                // Assigning the value already held exits here, so neither notification fires; the
                // constructor's assignment of false therefore does nothing.
                if (value.Equals(_isSelected))
                {
                    return;
                }

                _isSelected = value;
                RaisePropertyChanged("SelectionState");

                SelectionStateChanged?.Invoke(this);
            }
        }
    }
}
