/*
 * Lets the user pick or type an extra article for a cable connection and passes it to the
 * controller. Typing in the description box filters a sorted drop-down of entries made of order
 * number plus translated text. Picking an exact entry adds that article at once from inside the
 * description setter, while the command adds whatever order number and description were typed.
 * Both fields start as translated placeholder texts, and every change to either recomputes
 * EnableAddCommand, which gates adding because the command's own can-execute always returns true.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using Desktop.Cable.UI.Backend.Interfaces.ConnectionSelection.Common;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;

using Shared.Cable.DomainModel;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Cable.UI.Frontend.ViewModels.ConnectionSelection
{
    public class ConnectionArticlesAddAdditionalArticlesViewModel : BindableBase, IDialogUpdateViewModel
    {
        public IConnectionArticlesAddAdditionalArticlesController Controller { get; }
        private ISizerGlobalization Globalization { get; }

        private string DefaultOrderNumber { get; } = string.Empty;
        private string DefaultDescription { get; } = string.Empty;

        /// <summary>
        /// Catalogue of known articles, searched by order number when adding and by drop-down text
        /// when the description changes; while it is empty, every input counts as unknown and the
        /// drop-down stays empty.
        /// </summary>
        private List<CableAddArticle> AllAvailableCableAddArticles { get; set; } = new List<CableAddArticle>();

        public ConnectionArticlesAddAdditionalArticlesViewModel(
            IConnectionArticlesAddAdditionalArticlesController controller,
            ISizerGlobalization globalization)
        {
            Controller = controller;
            Globalization = globalization;
            AddAdditionalArticleCommand = new DelegateCommand<object>(OnAddAdditionalArticleCommandExecute,
                OnAddAdditionalArticleCommandCanExecute);
            // The placeholders are kept so GetAddAdditionalArticleCommandCanExecute can tell
            // untouched fields from real input; assigning them through the properties runs the
            // setters, which leaves EnableAddCommand false while both fields hold placeholders.
            DefaultOrderNumber = globalization.GetTranslatedText("ID_EnterOrderNumber");
            ArticleOrderNumber = DefaultOrderNumber;
            DefaultDescription = globalization.GetTranslatedText("ID_EnterDescription");
            ArticleDescription = DefaultDescription;
        }

        private bool OnAddAdditionalArticleCommandCanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// For a known order number the translated catalogue text replaces the typed description;
        /// an unknown number is sent with the description as typed.
        /// </summary>
        private void OnAddAdditionalArticleCommandExecute(object obj)
        {
            string description = ArticleDescription;
            var additionalArticle =
                AllAvailableCableAddArticles.Find(x => x.OrderNumber == ArticleOrderNumber);
            if (additionalArticle != null)
            {
                description = Globalization.GetTranslatedText(additionalArticle.ArticleText);
            }

            Controller.AddAdditionalArticle(ArticleOrderNumber, description);
        }

        /// <summary>
        /// Checks run in order: an empty order number disables; a known order number enables
        /// whatever the description is; otherwise both fields must be non-empty and differ from
        /// their placeholders. For example, an unknown number with the placeholder description
        /// gives false, and any other description then gives true.
        /// </summary>
        private bool GetAddAdditionalArticleCommandCanExecute()
        {
            if (string.IsNullOrEmpty(ArticleOrderNumber))
            {
                return false;
            }

            var knownDevice =
                AllAvailableCableAddArticles.Find(x => x.OrderNumber == ArticleOrderNumber);
            if (knownDevice != null)
            {
                return true;
            }

            if (string.IsNullOrEmpty(ArticleDescription))
            {
                return false;
            }

            if (ArticleOrderNumber == DefaultOrderNumber)
            {
                return false;
            }

            if (ArticleDescription == DefaultDescription)
            {
                return false;
            }

            return true;
        }

        private List<string> _allAvailableCableAddArticleDescriptions = new List<string>();

        public List<string> AllAvailableCableAddArticleDescriptions
        {
            get => _allAvailableCableAddArticleDescriptions;
            set => SetProperty(ref _allAvailableCableAddArticleDescriptions, value);
        }

        public ICommand AddAdditionalArticleCommand { get; set; }

        /// <summary>
        /// Bound by the view to enable adding; both text setters recompute it.
        /// </summary>
        private bool _enableAddCommand;

        public bool EnableAddCommand
        {
            get => _enableAddCommand;
            set => SetProperty(ref _enableAddCommand, value);
        }

        private string _articleOrderNumber = string.Empty;

        public string ArticleOrderNumber
        {
            get => _articleOrderNumber;
            set
            {
                SetProperty(ref _articleOrderNumber, value);
                EnableAddCommand = GetAddAdditionalArticleCommandCanExecute();
            }
        }

        /// <summary>
        /// Entry format is order number, one space, translated text; the ArticleDescription setter
        /// compares incoming values against exactly this form to detect a picked entry.
        /// </summary>
        private string GetArticleDescriptionForComboDropDown(CableAddArticle article)
        {
            return article.OrderNumber + " " + Globalization.GetTranslatedText(article.ArticleText);
        }

        /// <summary>
        /// True while the ArticleDescription setter runs; any nested assignment in that time is
        /// ignored.
        /// </summary>
        private bool ArticleDescriptionSetterIsRunning { get; set; }

        private string _articleDescription = string.Empty;

        public string ArticleDescription
        {
            get => _articleDescription;
            set
            {
                if (ArticleDescriptionSetterIsRunning)
                {
                    return;
                }

                ArticleDescriptionSetterIsRunning = true;
                // A value equal to a drop-down entry means that article was picked: it is added
                // straight away with its translated text, and the stored description stays
                // unchanged.
                var additionalArticle =
                    AllAvailableCableAddArticles.Find(x => GetArticleDescriptionForComboDropDown(x) == value);
                if (additionalArticle != null)
                {
                    Controller.AddAdditionalArticle(additionalArticle.OrderNumber,
                        Globalization.GetTranslatedText(additionalArticle.ArticleText));
                    SetProperty(ref _articleDescription, _articleDescription);
                }
                else
                {
                    // Free text is stored, then used as the drop-down filter and to re-evaluate
                    // whether adding is allowed.
                    SetProperty(ref _articleDescription, value);
                    UpdateDescriptionComboList(_articleDescription);
                    EnableAddCommand = GetAddAdditionalArticleCommandCanExecute();
                }

                ArticleDescriptionSetterIsRunning = false;
            }
        }

        public bool RefreshContentIsRunning { get; set; }

        public void RefreshContent()
        {
            RefreshContentIsRunning = true;
            UpdateAdditionalArticleDescriptions();
            RefreshContentIsRunning = false;
        }

        private void UpdateAdditionalArticleDescriptions()
        {
        }

        /// <summary>
        /// Rebuilds the list from the whole catalogue each time and sorts it. It then narrows the
        /// list once per space-separated part of the filter, so an entry must contain every part.
        /// Parts are matched ignoring case against the entry with its spaces removed: filter "cable
        /// se" gives "cable" and "se", and entry "X1 Cable set" becomes "X1Cableset", which
        /// contains both. Empty input or the placeholder leaves the list unfiltered.
        /// </summary>
        private void UpdateDescriptionComboList(string filter)
        {
            var articleDescriptions = new List<string>();
            foreach (var cableAddArticle in AllAvailableCableAddArticles)
            {
                articleDescriptions.Add(GetArticleDescriptionForComboDropDown(cableAddArticle));
            }

            articleDescriptions.Sort();
            if (!string.IsNullOrEmpty(filter) && filter != DefaultDescription)
            {
                var filterParts = filter.Split(" ");
                foreach (var filterPart in filterParts)
                {
                    //query for the filter in that way to make it configuration independent
                    articleDescriptions = articleDescriptions.FindAll(x =>
                        x.Replace(" ", "").Contains(filterPart, StringComparison.InvariantCultureIgnoreCase));
                }
            }

            AllAvailableCableAddArticleDescriptions = articleDescriptions;
        }

        /// <summary>
        /// Parameterless form for the WPF designer only; marking it obsolete as an error stops
        /// compiled code from calling it.
        /// </summary>
        [Obsolete("use only for design mode", true)]
        public ConnectionArticlesAddAdditionalArticlesViewModel()
        {
            Desktop.Common.UI.WpfDesignerHelper.BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolverOnlyForDesignMode("Designer for addAdditionalArticlesViewModel");
            Desktop.Common.UI.WpfDesignerHelper.BindableBaseThatMakeWpfDesignerHappy.AddAssemblyResolver(GetType().ToString());
        }
    }
}
