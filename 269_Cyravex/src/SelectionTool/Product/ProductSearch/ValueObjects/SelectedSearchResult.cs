/*
 * Holds one chosen search result's article data for binding. Only the price notifies listeners
 * when it changes; the identifier and text stay fixed after construction, and the other properties
 * change silently.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Cyravex.SelectionTool.Product.ProductSearch.ViewModels;

namespace Cyravex.SelectionTool.Product.ProductSearch.ValueObjects
{
    public class SelectedSearchResult : INotifyPropertyChanged
    {
        private string _articlePrice;

        public SelectedSearchResult(string mlfb, string text, string price, bool isForeignProduct)
        {
            ArticleMlfb = mlfb;
            ArticleText = text;
            // This goes through the setter, but no handler can be attached yet, so no event fires
            // here.
            ArticlePrice = price;
            IsForeignProduct = isForeignProduct;
        }

        public string ArticleMlfb { get; private set; }

        public string ArticlePrice
        {
            get { return _articlePrice; }
            set
            {
                _articlePrice = value;
                // Fires on every assignment, even when the new value equals the old one.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(nameof(ArticlePrice)));
                }
            }
        }

        public string ArticleText { get; private set; }

        public IEnumerable<DeviceTypeViewModel> DeviceTypes { get; set; }

        public bool IsForeignProduct { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
