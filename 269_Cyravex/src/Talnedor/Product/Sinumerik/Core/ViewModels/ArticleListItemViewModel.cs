/*
 * Serves as the abstract base for one article row in a list. It wraps the model item and looks up
 * its localized text once, at construction. It exposes selection and enabled state with change
 * notification, plus a quantity and an icon. MultiplesAllowed on the item decides whether the row
 * shows a numeric up-down or a checkbox.
 */
using System.Windows;
using Cyravex.Base.Ui.Controls;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Windows.Prism;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using ArticleListItem = Cyravex.Talnedor.Product.Sinumerik.Core.Model.ArticleListItem;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels
{
    public abstract class ArticleListItemViewModel : ViewModelBase
    {
        protected readonly ArticleListItem ListItem;
        private bool _isSelected;
        private bool _isEnabled = true;

        protected ArticleListItemViewModel(ILocalizationService localizationService, ArticleListItem listItem)
        {
            ListItem = listItem;
            // Text is read-only and set only here, so it keeps the localization that was current
            // at construction.
            Text = localizationService.GetArticleText(listItem.Mlfb);
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                // There is no equality check, so every assignment raises IsEnabled, even when the
                // value is the same.
                _isEnabled = value;
                OnPropertyChanged(nameof(IsEnabled));
            }
        }

        /// <summary>
        /// The base property raises no change notification; derived classes may override it.
        /// </summary>
        public virtual int Count { get; set; }

        public virtual IconResource Icon
        {
            get
            {
                // Each read creates a new ArticleImage, with no caching. When the image has no
                // source, the row falls back to the application resource "Device_Black".
                var source = new ArticleImage(Mlfb).Source;

                if (source == null)
                {
                    return new SvgIconResource() {SvgIconSource = Application.Current.FindResource("Device_Black")};
                }

                return new BitmapIconResource() {BitmapIconSource = source};
            }
        }

        /// <summary>
        /// This and IsDisplayedAsCheckBox are exact opposites, so exactly one of them is true for
        /// every row.
        /// </summary>
        public bool IsDisplayedAsNumericUpDown => ListItem.MultiplesAllowed;

        public bool IsDisplayedAsCheckBox => !ListItem.MultiplesAllowed;

        public virtual bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Only derived classes can set Max; the base never assigns it, so it stays 0 unless a
        /// subclass sets it.
        /// </summary>
        public int Max { get; protected set; }

        public string Mlfb => ListItem.Mlfb;

        public ArticleText Text { get; }

        public string TooltipText { get; set; }
    }
}
