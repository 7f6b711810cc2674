/*
 * Holds the connection-article dialog together. It builds the selected-articles and add-article
 * child view models from sub-controllers of one connection-articles controller. RefreshContent
 * first reloads the hint messages and decides whether the hint area shows, then refreshes the
 * selected list and after that the add panel.
 */
using System;
using System.Collections.ObjectModel;

using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;

using Microsoft.Practices.Prism.Mvvm;

using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection
{
    public class ConnectionArticlesViewModel : BindableBase, IDialogUpdateViewModel
    {
        public ISizerGlobalization Globalization { get; }

        public ConnectionArticlesViewModel(IConnectionArticlesController connectionArticlesController,
            ISizerGlobalization globalization)
        {
            // Checked up front because both child view models are built from this controller right
            // away, and calling its getters on null would fail there.
            ArgumentNullException.ThrowIfNull(connectionArticlesController, nameof(connectionArticlesController));

            Controller = connectionArticlesController;
            Globalization = globalization;
            SelectedArticlesViewModel =
                new ConnectionArticlesSelectedArticlesViewModel(connectionArticlesController
                    .GetSelectedArticlesController());
            AddAdditionalArticlesViewModel =
                new ConnectionArticlesAddAdditionalArticlesViewModel(
                    connectionArticlesController.GetAdditionalArticlesController(), Globalization);
        }

        private bool _showHintArea;

        public bool ShowHintArea
        {
            get => _showHintArea;
            set => SetProperty(ref this._showHintArea, value);
        }

        /// <summary>
        /// Null until the first RefreshContent; each refresh replaces it with a new collection
        /// instead of editing it.
        /// </summary>
        private ObservableCollection<string> _hintMessages;

        public ObservableCollection<string> HintMessages
        {
            get => this._hintMessages;
            set => SetProperty(ref this._hintMessages, value);
        }

        public ConnectionArticlesSelectedArticlesViewModel SelectedArticlesViewModel { get; }

        public ConnectionArticlesAddAdditionalArticlesViewModel AddAdditionalArticlesViewModel { get; }

        public IConnectionArticlesController Controller { get; }

        public bool RefreshContentIsRunning { get; set; }

        public void RefreshContent()
        {
            RefreshContentIsRunning = true;
            HintMessages = CollectHintMessages();
            // The hint area is visible exactly when there is at least one hint message.
            ShowHintArea = HintMessages.Count > 0;
            SelectedArticlesViewModel.RefreshContent();
            AddAdditionalArticlesViewModel.RefreshContent();
            RefreshContentIsRunning = false;
        }

        private ObservableCollection<string> CollectHintMessages()
        {
            return new ObservableCollection<string>(Controller.GetHintMessages());
        }

        [Obsolete("use only for design mode", true)]
        public ConnectionArticlesViewModel()
        {
            Desktop.Common.UI.WpfDesignerHelper.BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode("ConnectionArticlesViewModel");
        }
    }
}
