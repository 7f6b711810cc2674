/*
 * Holds an article's number and text, both fixed at construction, and a single price that can be
 * set later and raises a change notification.
 */
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.ViewModels.Popups.Details
{
    internal class ArticleViewModel : ViewModelBase
    {
        public ArticleViewModel(string articleNumber, string text)
        {
            ArticleNumber = articleNumber;
            Text = text;
        }

        public string ArticleNumber { get; }
        public string SinglePrice { get; set { field = value; RaisePropertyChanged(); } }
        public string Text { get; }
    }
}
