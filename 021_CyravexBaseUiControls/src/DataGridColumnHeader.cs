/*
 * Column header that switches between a text part and a content presenter: when Content is a
 * string and the template has PART_Text, only the text block shows, otherwise only PART_Content
 * does. The choice is made on Loaded and again whenever Content changes, by collapsing both parts
 * first and then revealing one.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Ui.Controls
{
    [TemplatePart(Name = "PART_Text", Type = typeof(TextBlock))]
    [TemplatePart(Name = "PART_Content", Type = typeof(ContentPresenter))]
    public class DataGridColumnHeader: System.Windows.Controls.Primitives.DataGridColumnHeader
    {
        #region Constructors

        static DataGridColumnHeader()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
                typeof(DataGridColumnHeader), new FrameworkPropertyMetadata(typeof(DataGridColumnHeader)));
        }

        public DataGridColumnHeader()
        {
            Loaded += OnLoaded;
        }

        #endregion

        #region Methods

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            SetContent();
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Matches by property name, so any dependency property registered as "Content"
            // triggers the refresh.
            if (e.Property?.Name == "Content")
            {
                SetContent();
            }
        }

        /// <summary>
        /// The null checks let this run before OnApplyTemplate has found the parts, changing
        /// nothing then.
        /// </summary>
        private void ResetVisibility()
        {
            if (_text != null)
            {
                _text.Visibility = Visibility.Collapsed;
            }
            if (_presenter != null)
            {
                _presenter.Visibility = Visibility.Collapsed;
            }
        }

        private void SetContent()
        {
            ResetVisibility();
            SetVisibility();
        }

        private void SetVisibility()
        {
            if (Content is string && _text != null)
            {
                _text.Visibility = Visibility.Visible;
            }
            else
            {
                if (_presenter != null)
                {
                    _presenter.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Only caches the parts; their visibility is set on the next Loaded or Content change.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _text = Template.FindName("PART_Text", this) as TextBlock;
            _presenter = Template.FindName("PART_Content", this) as System.Windows.Controls.ContentPresenter;
        }

        #endregion
        private ContentPresenter _presenter;

        private TextBlock _text;
    }
}
