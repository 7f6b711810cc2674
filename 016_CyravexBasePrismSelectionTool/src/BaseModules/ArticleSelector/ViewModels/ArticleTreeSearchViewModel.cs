using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.Models;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleSelector.ViewModels
{
    /// <summary>
    /// Article tree search view model of the module article selector.
    /// </summary>
    public class ArticleTreeSearchViewModel : ViewModelBase
    {
        /// <summary>
        /// The current catalog position changed message.
        /// </summary>
        public const string CurrentCatalogPositionChanged = "CurrentCatalogPositionChanged";

        #region Fields

        /// <summary>
        /// The direction of the last search step, kept so that SelectCatalogPosition can continue
        /// the same way after a stale hit is removed.
        /// </summary>
        private const string Down = "Down";
        private const string Up = "Up";

        private ArticleSelectorModel articleSelectorModel;
        private string currentCatalogPosition;
        private string currentSearchText;
        private string searchBoxText;
        private string searchDirection;
        /// <summary>
        /// Ordered hits for currentSearchText; null until the first search runs, so members that
        /// read it before then would throw.
        /// </summary>
        private List<string> searchResultOfCatalogPositions;

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ArticleTreeSearchViewModel"/> class.
        /// </summary>
        /// <param name="articleSelectorModel">The article selector model.</param>
        public ArticleTreeSearchViewModel(ArticleSelectorModel articleSelectorModel)
        {
            this.articleSelectorModel = articleSelectorModel;
            // A newly selected summary mlfb is searched downwards, which moves the tree to its
            // catalog position.
            this.articleSelectorModel.SelectedSummaryMlfbChanged += OnSelectedSummaryMlfbChanged;
            this.CreateCommands();
        }

        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets the current catalog position.
        /// </summary>
        /// <value>The current catalog position.</value>
        public string CurrentCatalogPosition
        {
            get
            {
                return this.currentCatalogPosition;
            }
        }

        /// <summary>
        /// Gets or sets the search box text.
        /// </summary>
        /// <value>The search box text.</value>
        public string SearchBoxText
        {
            get
            {
                return this.searchBoxText;
            }

            set
            {
                this.searchBoxText = value;
                // Both search buttons depend on the box text, so each edit has to re-query their
                // enabled state.
                StartSearchDown.RaiseCanExecuteChanged();
                StartSearchUp.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets or sets the command to search downwards.
        /// </summary>
        /// <value>The search down command.</value>
        public DelegateCommand<string> StartSearchDown { get; set; }

        /// <summary>
        /// Gets or sets the command to search upwards.
        /// </summary>
        /// <value>The search up command.</value>
        public DelegateCommand<string> StartSearchUp { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Create all commands.
        /// </summary>
        private void CreateCommands()
        {
            StartSearchDown = new DelegateCommand<string>
                (this.OnStartSearchDownExecute, this.OnStartSearchDownCanExecute);
            StartSearchUp = new DelegateCommand<string>
                (this.OnStartSearchUpExecute, this.OnStartSearchUpCanExecute);
        }

        /// <summary>
        /// Called when the selected summary mlfb changed. Searches the mlfb in the catalog.
        /// </summary>
        /// <param name="mlfb">The selected mlfb.</param>
        private void OnSelectedSummaryMlfbChanged(string mlfb)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                return;
            }

            // This goes through Execute rather than the box text, so it runs even while the search
            // box is empty.
            StartSearchDown.Execute(mlfb);
        }

        /// <summary>
        /// Determines whether the search down command can be executed.
        /// </summary>
        /// <param name="text">The search text.</param>
        /// <returns><c>true</c> if a search text is entered; otherwise, <c>false</c>.</returns>
        private bool OnStartSearchDownCanExecute(string text)
        {
            // The check reads the box text, not the command parameter, so the passed text can
            // differ from what enables the button.
            return !string.IsNullOrEmpty(this.searchBoxText);
        }

        /// <summary>
        /// Searches the next matching catalog position.
        /// </summary>
        /// <param name="text">The search text.</param>
        private void OnStartSearchDownExecute(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                this.currentSearchText = string.Empty;
                return;
            }

            // A new text restarts at the first hit; the same text again steps to the next hit and
            // wraps. Example: with 3 hits and the current one at index 2, the next index is 3,
            // which equals Count, so it goes back to index 0.
            if (text != this.currentSearchText)
            {
                this.currentSearchText = text;
                this.searchResultOfCatalogPositions = this.articleSelectorModel.MetaInfos.ProductService.GetSearchCatalogItemResult(
                    this.articleSelectorModel.CurrentCatalogDeviceType, text, CultureInfo.CurrentCulture);
                // With no hits the previous position stays, so the notification below can repeat
                // an old position for the new text.
                if (this.searchResultOfCatalogPositions.Count > 0)
                {
                    this.currentCatalogPosition = this.searchResultOfCatalogPositions[0];
                }
            }
            else if (this.searchResultOfCatalogPositions.Count > 0)
            {
                // If the current position is no longer in the list, IndexOf gives -1 and the step
                // lands on index 0.
                var nextIndex = this.searchResultOfCatalogPositions.IndexOf(this.currentCatalogPosition) + 1;
                this.currentCatalogPosition = nextIndex == this.searchResultOfCatalogPositions.Count
                    ? this.searchResultOfCatalogPositions[0]
                    : this.searchResultOfCatalogPositions[nextIndex];
            }

            if (!string.IsNullOrEmpty(this.currentCatalogPosition))
            {
                this.searchDirection = Down;
                // The tree view listens for this name and selects the matching tree path.
                OnPropertyChanged(CurrentCatalogPositionChanged);
            }
        }

        /// <summary>
        /// Determines whether the search up command can be executed.
        /// </summary>
        /// <param name="text">The search text.</param>
        /// <returns><c>true</c> if a search text is entered; otherwise, <c>false</c>.</returns>
        private bool OnStartSearchUpCanExecute(string text)
        {
            return !string.IsNullOrEmpty(this.searchBoxText);
        }

        /// <summary>
        /// Searches the previous matching catalog position.
        /// </summary>
        /// <param name="text">The search text.</param>
        private void OnStartSearchUpExecute(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                this.currentSearchText = string.Empty;
                return;
            }

            // This mirrors the downward search: a new text starts at the last hit, and repeating
            // the same text steps back with wrap-around. Example: at index 0 the previous index is
            // -1, so it goes to Count - 1.
            if (text != this.currentSearchText)
            {
                this.currentSearchText = text;
                this.searchResultOfCatalogPositions = this.articleSelectorModel.MetaInfos.ProductService.GetSearchCatalogItemResult(
                    this.articleSelectorModel.CurrentCatalogDeviceType, text, CultureInfo.CurrentCulture);
                if (this.searchResultOfCatalogPositions.Count > 0)
                {
                    this.currentCatalogPosition = this.searchResultOfCatalogPositions[this.searchResultOfCatalogPositions.Count - 1];
                }
            }
            else if (this.searchResultOfCatalogPositions.Count > 0)
            {
                var previousIndex = this.searchResultOfCatalogPositions.IndexOf(this.currentCatalogPosition) - 1;
                this.currentCatalogPosition = previousIndex < 0
                    ? this.searchResultOfCatalogPositions[this.searchResultOfCatalogPositions.Count - 1]
                    : this.searchResultOfCatalogPositions[previousIndex];
            }

            if (!string.IsNullOrEmpty(this.currentCatalogPosition))
            {
                this.searchDirection = Up;
                OnPropertyChanged(CurrentCatalogPositionChanged);
            }
        }

        /// <summary>
        /// Removes the non used catalog position. If a non used catalog position is selected, the position is removed from the elements
        /// which are relevant for the search algorithmn and return the selected index.
        /// </summary>
        /// <param name="position">The Catalog position.</param>
        /// <returns>0 if now index selected, selected index otherwise.</returns>
        public int RemoveNonUsedCatalogPosition(string position)
        {
            // Returns 0 both when the position is missing and when it was the first entry, so
            // callers cannot tell these cases apart.
            var index = 0;
            if (this.searchResultOfCatalogPositions.Contains(position))
            {
                index = this.searchResultOfCatalogPositions.IndexOf(position);
                // After the removal, the entry that followed the removed one now sits at the
                // returned index.
                this.searchResultOfCatalogPositions.Remove(position);
            }

            return index;
        }

        /// <summary>
        /// Resets this instance to default state.
        /// </summary>
        public override void Reset()
        {
            StartSearchDown = null;
            StartSearchUp = null;

            if (this.articleSelectorModel != null)
            {
                // Unhooking keeps the shared model from keeping this instance alive and calling
                // into it after reset.
                this.articleSelectorModel.SelectedSummaryMlfbChanged -= OnSelectedSummaryMlfbChanged;
            }
            this.articleSelectorModel = null;

            this.searchBoxText = null;
            this.currentCatalogPosition = null;
            this.currentSearchText = null;
            this.searchDirection = null;
            this.searchResultOfCatalogPositions = null;
        }

        /// <summary>
        /// Selects the catalog position by index.
        /// </summary>
        /// <param name="index">The index.</param>
        public void SelectCatalogPosition(int index)
        {
            // The index is the slot the removed entry held. Moving up takes the entry before it,
            // wrapping to the last. Moving down takes the entry now in that slot, and the modulo
            // wraps to 0 when the removed entry was last.
            if (this.searchResultOfCatalogPositions.Count < 1)
            {
                return;
            }

            // A null direction means no search has run yet, so nothing is selected.
            switch (this.searchDirection)
            {
                case Up:
                    var indexUp = index - 1;
                    if (indexUp < 0)
                    {
                        this.currentCatalogPosition = this.searchResultOfCatalogPositions[this.searchResultOfCatalogPositions.Count - 1];
                        OnPropertyChanged(CurrentCatalogPositionChanged);
                    }
                    else
                    {
                        this.currentCatalogPosition = this.searchResultOfCatalogPositions[indexUp];
                        OnPropertyChanged(CurrentCatalogPositionChanged);
                    }

                    break;
                case Down:
                    var indexDown = index % this.searchResultOfCatalogPositions.Count;
                    this.currentCatalogPosition = this.searchResultOfCatalogPositions[indexDown];
                    OnPropertyChanged(CurrentCatalogPositionChanged);
                    break;
                default:
                    break;
            }
        }

        #endregion Methods
    }
}
