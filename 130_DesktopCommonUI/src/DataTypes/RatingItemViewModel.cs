/*
 * Bindable display state of one rating item: foreground, background and border brushes plus its
 * text content, each notifying the view through SetProperty when it changes.
 */
using System.Windows.Media;
using Microsoft.Practices.Prism.Mvvm;

namespace Desktop.Common.UI.DataTypes
{
    public class RatingItemViewModel : BindableBase
    {
        /// <summary>
        /// Brushes are held by reference as given; null is accepted and nothing here freezes them.
        /// </summary>
        private Brush _foregroundColor;
        public Brush ForegroundColor
        {
            get => _foregroundColor;
            set => SetProperty(ref _foregroundColor, value);
        }

        private Brush _backgroundColor;
        public Brush BackgroundColor
        {
            get => _backgroundColor;
            set => SetProperty(ref _backgroundColor, value);
        }

        private Brush _borderColor;
        public Brush BorderColor
        {
            get => _borderColor;
            set => SetProperty(ref _borderColor, value);
        }

        private string _content;
        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }
    }
}
