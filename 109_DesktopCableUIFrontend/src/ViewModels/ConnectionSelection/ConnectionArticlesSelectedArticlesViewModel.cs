/*
 * Shows the current connection's articles in two lists, one for configured articles and one for
 * articles added by hand. It lets the user remove a hand-added article through the controller.
 * RefreshContent rebuilds both lists from the controller's current data, while removal only
 * forwards to the controller and does not touch the lists itself.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

using Shared.Cable.Infrastructure.Adapter.Interfaces;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection
{
    public class ConnectionArticlesSelectedArticlesViewModel : BindableBase, IDialogUpdateViewModel
    {
        public IConnectionArticlesSelectedArticlesController Controller { get; }

        public ConnectionArticlesSelectedArticlesViewModel(
            IConnectionArticlesSelectedArticlesController controller)
        {
            this.Controller = controller;
            RemoveAdditionalArticleCommand = new DelegateCommand<object>(OnRemoveAdditionalArticleCommandExecute,
                OnRemoveAdditionalArticleCommandCanExecute);
        }

        /// <summary>
        /// Filled with the pre-selection articles first, then the cable articles.
        /// </summary>
        private ObservableCollection<CableArticleInformation> _configuredArticles =
            new ObservableCollection<CableArticleInformation>();

        public ObservableCollection<CableArticleInformation> ConfiguredArticles
        {
            get => _configuredArticles;
            set => SetProperty(ref _configuredArticles, value);
        }

        private ObservableCollection<CableArticleInformation> _manuallyAddedArticles =
            new ObservableCollection<CableArticleInformation>();

        public ObservableCollection<CableArticleInformation> ManuallyAddedArticles
        {
            get => _manuallyAddedArticles;
            set => SetProperty(ref _manuallyAddedArticles, value);
        }

        public ICommand RemoveAdditionalArticleCommand { get; set; }

        private bool OnRemoveAdditionalArticleCommandCanExecute(object arg)
        {
            return true;
        }

        private void OnRemoveAdditionalArticleCommandExecute(object obj)
        {
            // The command parameter must be the row's article; anything else, null included, is
            // ignored.
            if (obj is not CableArticleInformation articleToRemove)
            {
                return;
            }

            Controller.RemoveAdditionalArticle(articleToRemove);
        }

        /// <summary>
        /// Both collections are cleared and refilled in place rather than replaced, so the view
        /// keeps the same bound instances and is notified of item changes. Clearing comes first, so
        /// a null result from the controller leaves both lists empty instead of showing stale
        /// articles.
        /// </summary>
        private void UpdateView()
        {
            ConfiguredArticles.Clear();
            ManuallyAddedArticles.Clear();
            var connectionArticles = Controller.GetActualConnectionArticles();
            if (connectionArticles == null)
            {
                return;
            }

            foreach (var article in connectionArticles.PreSelectionArticles)
            {
                ConfiguredArticles.Add(article);
            }

            foreach (var article in connectionArticles.CableArticles)
            {
                ConfiguredArticles.Add(article);
            }

            foreach (var article in connectionArticles.AdditionalArticles)
            {
                ManuallyAddedArticles.Add(article);
            }
        }

        /// <summary>
        /// True only while RefreshContent is rebuilding the lists.
        /// </summary>
        public bool RefreshContentIsRunning { get; set; }

        public void RefreshContent()
        {
            RefreshContentIsRunning = true;
            UpdateView();
            RefreshContentIsRunning = false;
        }

        [Obsolete("use only for design mode", true)]
        public ConnectionArticlesSelectedArticlesViewModel()
        {
            Desktop.Common.UI.WpfDesignerHelper.BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode("Designer for ConnectionArticlesSelectedArticlesViewModel");
            Desktop.Common.UI.WpfDesignerHelper.BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolver(GetType().ToString());
        }
    }
}
