/*
 * Wraps one accessory page for the view. It exposes the page's title, description, validity and
 * navigation flag. Through its own SelectionChanged it relays the page's SelectionChanged and also
 * changes of the first-page toggle.
 */
using System;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.ViewModels
{
    public class AccessoryChooserMainViewModel : ViewModelBase
    {
        private bool _isFirstPageButtonChecked;

        public AccessoryChooserMainViewModel(AccessorySelectorPageViewModelBase pageViewModel)
        {
            // Refreshing the page first makes it subscribe to its core's ModelChanged before the
            // page is exposed.
            pageViewModel.Refresh();
            Page = pageViewModel;
            // No handler can be attached yet inside the constructor, so this raise reaches nobody.
            IsFirstPageButtonChecked = true;

            SelectFirstPageCommand = new DelegateCommand(OnSelectFirstPageCommandExecute);
        }

        public AccessorySelectorPageViewModelBase Page { get; protected set; }

        public event Action SelectionChanged;

        public bool IsFirstPageButtonChecked
        {
            get => _isFirstPageButtonChecked;
            set
            {
                // Skips equal values, so re-checking an already checked button raises neither
                // notification.
                if (value == _isFirstPageButtonChecked)
                {
                    return;
                }

                _isFirstPageButtonChecked = value;
                RaisePropertyChanged();
                SelectionChanged?.Invoke();
            }
        }

        public override void Refresh()
        {
            // Detaching before re-attaching keeps a single handler however often Refresh runs.
            // Reset only detaches.
            Page.SelectionChanged -= OnSelectionChanged;
            base.Refresh();
            Page.SelectionChanged += OnSelectionChanged;
        }

        public override void Reset()
        {
            Page.SelectionChanged -= OnSelectionChanged;
            base.Reset();
        }

        private void OnSelectionChanged()
        {
            SelectionChanged?.Invoke();
        }

        /// <summary>
        /// These properties read through to Page on every access, so they follow whatever the page
        /// currently reports.
        /// </summary>
        public bool IsNavigationAreaVisible => Page.IsNavigationAreaVisible;

        public bool IsSelectionValid => Page.IsSelectionValid;

        public string PageTitleTextId => Page.PageTitleTextId;

        public string PageDescriptionTextId => Page.PageDescriptionTextId;

        public DelegateCommand SelectFirstPageCommand { get; set; }

        private void OnSelectFirstPageCommandExecute()
        {
            IsFirstPageButtonChecked = true;
        }
    }
}
