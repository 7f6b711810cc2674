/*
 * Common base for wizard pages: each page has an enabled flag, a description toggle and a label,
 * and its icon path is built from a fixed component resource prefix plus the Icon name set by the
 * subclass.
 */
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Product.MigrationWizard.ViewModels
{
    public class MigrationAreaViewModelBase : ViewModelBase
    {
        public const string IconPathPrefix = "/Product.MigrationWizard;component/Views/Icons/";
        private bool _isEnabled;
        private bool _showDescription;

        protected string Icon { get; set; }

        /// <summary>
        /// If Icon is unset, string concatenation treats null as empty and the result is the bare
        /// prefix.
        /// </summary>
        public string IconPath => IconPathPrefix + Icon;

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                // Change notifications are raised only on a real change; Label raises none.
                if (value.Equals(_isEnabled))
                    return;

                _isEnabled = value;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }

        public string Label { get; set; }

        public bool ShowDescription
        {
            get => _showDescription;
            set
            {
                if (_showDescription.Equals(value))
                    return;

                _showDescription = value;
                RaisePropertyChanged(nameof(ShowDescription));
            }
        }
    }
}
