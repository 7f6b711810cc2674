/*
 * Exposes an article list to its XAML through dependency properties: the articles, a list mode, an
 * empty-list text and several commands supplied by the host. It also pages the named ScrollViewer
 * TechnicalComparisonListViewScrollViewer sideways. The constructor loads the XAML first, then
 * creates two Prism DelegateCommands that move the view 100 units left or right, and subscribes to
 * ScrollChanged. Each scroll change re-raises CanExecuteChanged on both commands, so controls
 * bound to them enable or disable as the offset reaches either end. OnPropertyChanged raises
 * PropertyChanged, filling in the caller's member name.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Cyravex.Talnedor.Product.Sinumerik.Core.Model;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Microsoft.Practices.Prism.Commands;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Views
{
    /// <summary>
    /// Interaction logic for ArticleListUserControl.xaml
    /// </summary>
    public partial class ArticleListUserControl : INotifyPropertyChanged
    {
        /// <summary>
        /// Registered without metadata, so the value stays null until a binding or caller sets a
        /// sequence of ArticleListItemViewModel items.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ArticlesProperty =
            System.Windows.DependencyProperty.Register(
                "Articles",
                typeof(IEnumerable<ArticleListItemViewModel>),
                typeof(ArticleListUserControl));
        public IEnumerable<ArticleListItemViewModel> Articles
        {
            get { return (IEnumerable<ArticleListItemViewModel>)GetValue(ArticlesProperty); }
            set { SetValue(ArticlesProperty, value); }
        }

        /// <summary>
        /// No metadata is given, so until something sets it the value is the ArticleListMode value
        /// numbered zero, the enum type's default.
        /// </summary>
        public static readonly System.Windows.DependencyProperty ArticleListModeProperty =
            System.Windows.DependencyProperty.Register(
                "ArticleListMode",
                typeof(ArticleListMode),
                typeof(ArticleListUserControl));
        public ArticleListMode ArticleListMode
        {
            get { return (ArticleListMode)GetValue(ArticleListModeProperty); }
            set { SetValue(ArticleListModeProperty, value); }
        }

        /// <summary>
        /// This command and the ones below only store what the host supplies; each is null until
        /// set.
        /// </summary>
        public static readonly System.Windows.DependencyProperty CompareSelectedArticlesCommandProperty =
            System.Windows.DependencyProperty.Register(
                "CompareSelectedArticlesCommand",
                typeof(ICommand),
                typeof(ArticleListUserControl));
        public ICommand CompareSelectedArticlesCommand
        {
            get { return (ICommand)GetValue(CompareSelectedArticlesCommandProperty); }
            set { SetValue(CompareSelectedArticlesCommandProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty OpenCatalogCommandProperty =
            System.Windows.DependencyProperty.Register(
                "OpenCatalogCommand",
                typeof(ICommand),
                typeof(ArticleListUserControl));
        public ICommand OpenCatalogCommand
        {
            get { return (ICommand)GetValue(OpenCatalogCommandProperty); }
            set { SetValue(OpenCatalogCommandProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty SelectArticleCommandProperty =
            System.Windows.DependencyProperty.Register(
                "SelectArticleCommand",
                typeof(ICommand),
                typeof(ArticleListUserControl));
        public ICommand SelectArticleCommand
        {
            get { return (ICommand)GetValue(SelectArticleCommandProperty); }
            set { SetValue(SelectArticleCommandProperty, value); }
        }

        public static readonly System.Windows.DependencyProperty ShowInfoCommandProperty =
            System.Windows.DependencyProperty.Register(
                "ShowInfoCommand",
                typeof(ICommand),
                typeof(ArticleListUserControl));
        public ICommand ShowInfoCommand
        {
            get { return (ICommand)GetValue(ShowInfoCommandProperty); }
            set { SetValue(ShowInfoCommandProperty, value); }
        }
        /// <summary>
        /// Plain CLR properties rather than dependency properties, assigned once in the constructor
        /// to commands that page the ScrollViewer.
        /// </summary>
        public DelegateCommand ScrollToNextLeftElementCommand { get; set; }
        public DelegateCommand ScrollToNextRightElementCommand { get; set; }


        /// <summary>
        /// Defaults to null because no metadata is registered.
        /// </summary>
        public static readonly System.Windows.DependencyProperty EmptyArticlesTextProperty =
            System.Windows.DependencyProperty.Register(
                "EmptyArticlesText",
                typeof(string),
                typeof(ArticleListUserControl));
        public string EmptyArticlesText
        {
            get { return (string)GetValue(EmptyArticlesTextProperty); }
            set { SetValue(EmptyArticlesTextProperty, value); }
        }

        public ArticleListUserControl()
        {
            // Must run first: it creates the named TechnicalComparisonListViewScrollViewer that
            // the command delegates and the ScrollChanged subscription use.
            InitializeComponent();
            ScrollToNextLeftElementCommand = new DelegateCommand(ScrollToNextLeftElement, CanContentScrollToLeft);
            ScrollToNextRightElementCommand = new DelegateCommand(ScrollToNextRightElement, CanContentScrollToRight);
            // Prism DelegateCommand does not re-query CanExecute on its own, so this subscription
            // is what keeps the paging commands' enabled state in step with the offset.
            TechnicalComparisonListViewScrollViewer.ScrollChanged += ScrollChangedEventHandler;
        }

        /// <summary>
        /// Left is allowed only while the view is scrolled away from the start; at offset 0 the
        /// command is disabled.
        /// </summary>
        private bool CanContentScrollToLeft()
        {
            return TechnicalComparisonListViewScrollViewer.ContentHorizontalOffset > 0;
        }
        private void ScrollToNextLeftElement()
        {
            // Moves a fixed 100 units rather than a whole element; for example, offset 250 becomes
            // a requested 150.
            TechnicalComparisonListViewScrollViewer.ScrollToHorizontalOffset(TechnicalComparisonListViewScrollViewer.ContentHorizontalOffset - 100);
        }
        private bool CanContentScrollToRight()
        {
            // ScrollableWidth is the largest offset the content allows; with ScrollableWidth 300,
            // offset 250 enables the command and offset 300 disables it.
            return TechnicalComparisonListViewScrollViewer.ContentHorizontalOffset < TechnicalComparisonListViewScrollViewer.ScrollableWidth;
        }
        private void ScrollToNextRightElement()
        {
            // For example, from offset 250 the requested offset is 350.
            TechnicalComparisonListViewScrollViewer.ScrollToHorizontalOffset(TechnicalComparisonListViewScrollViewer.ContentHorizontalOffset + 100);
        }
        private void ScrollChangedEventHandler(object sender, ScrollChangedEventArgs e)
        {
            // Both are raised on every change, whatever its cause (commands, mouse, content or
            // viewport size), since any of these can move the offset to or away from either end.
            ScrollToNextLeftElementCommand.RaiseCanExecuteChanged();
            ScrollToNextRightElementCommand.RaiseCanExecuteChanged();
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills propertyName with the calling member's name when none is passed,
        /// and the null-conditional call skips raising when there are no subscribers.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
