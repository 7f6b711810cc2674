/*
 * A WPF search box over a tree of CatalogControlItem objects: it finds the currently selected item
 * and asks a CatalogControlItemSelector to find and select the next or previous match for the
 * typed text. The template supplies a text box and up and down buttons, whose commands are enabled
 * only while there is text and an ItemsSource. Each text edit refreshes that enabled state and
 * searches downward at once. OnApplyTemplate must run before Loaded, because the load handler
 * subscribes to the text box that the template lookup found.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.Ui.Mvvm;

namespace Cyravex.Base.Ui.Controls
{
    [TemplatePart(Name = "PART_SearchUp", Type = typeof(Button))]
    [TemplatePart(Name = "PART_SearchDown", Type = typeof(Button))]
    [TemplatePart(Name = "PART_SearchTextBox", Type = typeof(TextBox))]
    internal class CatalogSearchBox : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty
            = DependencyProperty.Register(nameof(ItemsSource), typeof(CatalogControlItem), typeof(CatalogSearchBox), new PropertyMetadata(default(CatalogControlItem)));
        private readonly CatalogControlItemSelector _selector = new CatalogControlItemSelector();
        private Button _searchDown;
        private TextBox _searchText;
        private Button _searchUp;

        static CatalogSearchBox()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CatalogSearchBox), new FrameworkPropertyMetadata(typeof(CatalogSearchBox)));
        }

        public CatalogSearchBox()
        {
            // Each of these handlers removes itself after its first run.
            Loaded += OnLoaded;
            Unloaded += OnUnload;
        }

        internal CatalogControlItem ItemsSource
        {
            get => (CatalogControlItem)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        private bool CanExecuteSearch()
        {
            // Empty text or a missing ItemsSource disables both buttons.
            return !string.IsNullOrEmpty(_searchText.Text) && ItemsSource != null;
        }

        /// <summary>
        /// Follows the child holding the selection at each level until one is selected; returns that
        /// child, or the root ItemsSource when a level has no children. Passing null starts from ItemsSource,
        /// which must then be non-null.
        /// </summary>
        private CatalogControlItem GetCurrentSelectedItem(CatalogControlItem items)
        {
            var collector = items ?? ItemsSource;
            // A childless level returns the root, not the item reached. For example, if root has
            // one unselected, childless child A, the walk recurses into A, finds no children and
            // returns ItemsSource.
            if (!collector.Items.Any())
            {
                return ItemsSource;
            }

            // First picks the child whose subtree contains any selected item.
            var currentCollector = collector.Items.FirstOrDefault(item => item.SelfAndDescendants().Any(i => i.IsSelected)) ?? collector.Items.First();

            // The walk descends into the child that is or holds the selected item; with no selection
            // it follows first children.
            if (!currentCollector.IsSelected)
            {
                return GetCurrentSelectedItem(currentCollector);
            }

            return currentCollector;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must provide all three parts with these types, or the casts or command
            // assignments fail.
            _searchText = (TextBox)Template.FindName("PART_SearchTextBox", this);
            _searchUp = (Button)Template.FindName("PART_SearchUp", this);
            _searchUp.Command = new DelegateCommand(OnSearchUp, CanExecuteSearch);
            _searchDown = (Button)Template.FindName("PART_SearchDown", this);
            _searchDown.Command = new DelegateCommand(OnSearchDown, CanExecuteSearch);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var currentSender = (CatalogSearchBox) sender;
            currentSender.Loaded -= OnLoaded;
            // Subscribing here relies on _searchText already being set by OnApplyTemplate.
            currentSender._searchText.TextChanged += OnSearchTextChanged;
        }

        private void OnSearchDown()
        {
            SearchNextResult();
        }

        private void OnSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            // This runs before the null check so the buttons update even when there is nothing to
            // search.
            RaiseCanExecuteSearch();
            if (ItemsSource == null)
            {
                return;
            }

            // Every edit restarts a downward search from the current selection.
            SearchNextResult();
        }

        private void OnSearchUp()
        {
            SearchPreviewResult();
        }

        private void OnUnload(object sender, RoutedEventArgs e)
        {
            var currentSender = (CatalogSearchBox) sender;
            currentSender.Unloaded -= OnUnload;
            currentSender._searchText.TextChanged -= OnSearchTextChanged;
        }

        /// <summary>
        /// The casts rely on the DelegateCommand instances assigned in OnApplyTemplate.
        /// </summary>
        private void RaiseCanExecuteSearch()
        {
            ((DelegateCommand) _searchUp.Command).RaiseCanExecuteChanged();
            ((DelegateCommand) _searchDown.Command).RaiseCanExecuteChanged();
        }

        private void SearchNextResult()
        {
            var text = _searchText.Text;
            // Passing null starts the walk at ItemsSource, which the command guard or the
            // text-change check has confirmed is non-null.
            var currentItem = GetCurrentSelectedItem(null);

            _selector.TryFindAndSelectItem(currentItem, text, SearchDirection.Down);
        }

        private void SearchPreviewResult()
        {
            var text = _searchText.Text;
            var currentItem = GetCurrentSelectedItem(null);

            // This works like SearchNextResult, but searches upward.
            _selector.TryFindAndSelectItem(currentItem, text, SearchDirection.Up);
        }
    }
}
