/*
 * Exposes a list of selected articles to its XAML through dependency properties. These hold a
 * header text, the items, the visibility of the duplicate button, and commands for duplicating,
 * editing and deleting an article. The host sets or binds all of these values. The code-behind
 * only stores them and loads the layout in the constructor, so what each command does depends
 * entirely on the command object bound to it.
 */
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Views
{
    /// <summary>
    /// Interaction logic for SelectedArticlesUserControl.xaml
    /// </summary>
    public partial class SelectedArticlesUserControl
    {
        /// <summary>
        /// Registered without metadata, so the header is null until set.
        /// </summary>
        public static readonly DependencyProperty HeaderTextProperty =
            DependencyProperty.Register(
                "HeaderText",
                typeof(string),
                typeof(SelectedArticlesUserControl));
        public string HeaderText
        {
            get { return (string)GetValue(HeaderTextProperty); }
            set { SetValue(HeaderTextProperty, value); }
        }

        /// <summary>
        /// Typed as non-generic IEnumerable, so any collection can be bound, with no item type
        /// check here; the value is null by default.
        /// </summary>
        public static readonly DependencyProperty ArticlesProperty =
            DependencyProperty.Register(
                "Articles",
                typeof(IEnumerable),
                typeof(SelectedArticlesUserControl));
        public IEnumerable Articles
        {
            get { return (IEnumerable)GetValue(ArticlesProperty); }
            set { SetValue(ArticlesProperty, value); }
        }

        /// <summary>
        /// Command objects come from the host; with none set the property is null and the control
        /// defines no fallback.
        /// </summary>
        public static readonly DependencyProperty DuplicateSelectedArticleCommandProperty =
            DependencyProperty.Register(
                "DuplicateSelectedArticleCommand",
                typeof(ICommand),
                typeof(SelectedArticlesUserControl));
        public ICommand DuplicateSelectedArticleCommand
        {
            get { return (ICommand)GetValue(DuplicateSelectedArticleCommandProperty); }
            set { SetValue(DuplicateSelectedArticleCommandProperty, value); }
        }

        /// <summary>
        /// With no metadata the default is Visibility.Visible, the enum's zero value, so it stays
        /// Visible unless the host sets Hidden or Collapsed.
        /// </summary>
        public static readonly DependencyProperty DuplicateButtonVisibilityProperty =
            DependencyProperty.Register(
                "DuplicateButtonVisibility",
                typeof(Visibility),
                typeof(SelectedArticlesUserControl));
        public Visibility DuplicateButtonVisibility
        {
            get { return (Visibility)GetValue(DuplicateButtonVisibilityProperty); }
            set { SetValue(DuplicateButtonVisibilityProperty, value); }
        }

        /// <summary>
        /// Like the duplicate command, this is null until the host supplies one.
        /// </summary>
        public static readonly DependencyProperty EditSelectedArticleCommandProperty =
            DependencyProperty.Register(
                "EditSelectedArticleCommand",
                typeof(ICommand),
                typeof(SelectedArticlesUserControl));
        public ICommand EditSelectedArticleCommand
        {
            get { return (ICommand)GetValue(EditSelectedArticleCommandProperty); }
            set { SetValue(EditSelectedArticleCommandProperty, value); }
        }

        /// <summary>
        /// Also null by default; the code-behind shown here never invokes it itself.
        /// </summary>
        public static readonly DependencyProperty DeleteSelectedArticleCommandProperty =
            DependencyProperty.Register(
                "DeleteSelectedArticleCommand",
                typeof(ICommand),
                typeof(SelectedArticlesUserControl));
        public ICommand DeleteSelectedArticleCommand
        {
            get { return (ICommand)GetValue(DeleteSelectedArticleCommandProperty); }
            set { SetValue(DeleteSelectedArticleCommandProperty, value); }
        }

        public SelectedArticlesUserControl()
        {
            // Loads the XAML layout; no bindings or event handlers are wired in code.
            InitializeComponent();
        }
    }
}
