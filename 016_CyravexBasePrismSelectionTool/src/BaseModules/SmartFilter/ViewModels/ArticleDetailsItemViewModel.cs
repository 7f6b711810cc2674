/*
 * Wraps one catalog article, built from an article-number string, as a selectable list item for
 * the smart filter. Its display text is looked up through the shared SmartFilterCore services in
 * the current culture. After Dispose, the item falls back to empty strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Models;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.ViewModels
{
    /// <summary>
    /// Each instance owns its own Article; Core is shared and only read.
    /// </summary>
    public class ArticleDetailsItemViewModel : ViewModelBase
    {
        private bool _isSelected;

        public ArticleDetailsItemViewModel(string mlfb, SmartFilterCore core)
        {
            Core = core;
            Article = new Article(mlfb);
            // The click command only writes a log entry; it does not change selection or state.
            LeftMouseClickCommand = new DelegateCommand(OnClicked);
        }

        private void OnClicked()
        {
            GLog.Info(this, "On clicked", []);
        }

        public Article Article { get; private set; }
        private SmartFilterCore Core { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Change notification fires only on a real change, so setting the same value twice
                // raises nothing.
                if (value.Equals(_isSelected)) 
                    return;
                _isSelected = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Both properties return string.Empty once Dispose has cleared Article.
        /// </summary>
        public string Mlfb => null == Article ? string.Empty : Article.Mlfb;
        /// <summary>
        /// Not cached: every read asks the product service again, so a culture switch shows the new
        /// text on the next binding refresh.
        /// </summary>
        public string Text => null == Article ? string.Empty : Core.ProductService.GetArticleText(Article.Mlfb, Core.LocaleAppComponent.CurrentCulture);


        public override void Dispose()
        {
            base.Dispose();
            Article = null;
        }
        public DelegateCommand LeftMouseClickCommand { get; set; }

        /// <summary>
        /// Each read builds a new empty list.
        /// </summary>
        public IEnumerable<ArticleDetailsItemViewModel> FilteredArticles => new List<ArticleDetailsItemViewModel>();
    }
}
