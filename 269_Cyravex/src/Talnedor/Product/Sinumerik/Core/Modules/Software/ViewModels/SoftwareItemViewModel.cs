/*
 * Presents one SoftwareItem in an article list and passes user changes through to it. Count and
 * IsSelected write to the item, then report the item's model to the update handler while the
 * related-articles view model has BlockUpdates set. Selecting also runs the related-article
 * include, exclude, dependency and combination steps. UpdatingRelatedArticles records which Mlfb
 * started the change, so only that item reports the transaction.
 */
using System.Drawing;
using Cyravex.Base.Ui.Controls;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Application = System.Windows.Application;

namespace Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.ViewModels;

internal sealed class SoftwareItemViewModel : ArticleListItemViewModel
{
    private readonly IUpdatingRelatedSoftwareArticlesViewModel _relatedSoftwareArticlesViewModel;
    private readonly IUpdateHandler _updateHandler;
    private readonly SoftwareItem _software;

    public SoftwareItemViewModel(ILocalizationService localizationService, IUpdatingRelatedSoftwareArticlesViewModel relatedSoftwareArticlesViewModel, IUpdateHandler updateHandler, SoftwareItem software, int maxSoftware) : base(localizationService, software)
    {
        _relatedSoftwareArticlesViewModel = relatedSoftwareArticlesViewModel;
        _updateHandler = updateHandler;
        _software = software;
        Max = maxSoftware;
    }

    public override int Count
    {
        get => _software.Count;
        set
        {
            // Returning on an unchanged value avoids reporting a transaction when nothing changed.
            if (Count == value)
            {
                return;
            }

            _software.Count = value;
            _relatedSoftwareArticlesViewModel.BlockUpdates = true;
            _updateHandler.TransactionCompleted(_software.Model);
            _relatedSoftwareArticlesViewModel.BlockUpdates = false;
        }
    }

    public override IconResource Icon
    {
        get
        {
            // Shows the article's own image when one exists; otherwise it uses the
            // "Software_Black" application resource.
            var articleImage = new Plugin.ArticleImage(Mlfb);
            var source = articleImage.Source;
            
            return source != null ? new BitmapIconResource()
            {
                BitmapIconSource = source
            } : new SvgIconResource()
            {
                SvgIconSource = Application.Current.FindResource("Software_Black")
            };
        }
    }
    public override bool IsSelected
    {
        get => _software.IsSelected;
        set
        {
            if (IsSelected == value)
            {
                return;
            }

            _software.IsSelected = value;

            // The first Mlfb in a change claims UpdatingRelatedArticles. Any selections set while
            // the related-article calls below run find the marker already taken and leave it
            // alone.
            if (_relatedSoftwareArticlesViewModel.UpdatingRelatedArticles == null)
            {
                _relatedSoftwareArticlesViewModel.UpdatingRelatedArticles = Mlfb;
            }

            _relatedSoftwareArticlesViewModel.DisableIncludingSoftwareArticles(Mlfb, value);
            _relatedSoftwareArticlesViewModel.DisableExcludingSoftwareArticles(Mlfb, value);
            _relatedSoftwareArticlesViewModel.EnableAllDependentSoftwareArticles(Mlfb, value);
            _relatedSoftwareArticlesViewModel.SelectIfAllowedCombination(Mlfb, value);
            
            // Only the item that claimed the marker releases it and reports a transaction. For
            // example, if selecting A leads to B being selected, B sees marker A and skips
            // reporting, and A reports once at the end.
            if(_relatedSoftwareArticlesViewModel.UpdatingRelatedArticles == Mlfb)
            {
                _relatedSoftwareArticlesViewModel.UpdatingRelatedArticles = null;
            }

            if (_relatedSoftwareArticlesViewModel.UpdatingRelatedArticles == null)
            {
                _relatedSoftwareArticlesViewModel.BlockUpdates = true;
                _updateHandler.TransactionCompleted(_software.Model);
                _relatedSoftwareArticlesViewModel.BlockUpdates = false;
            }

            // Raised only after the item, the related articles and the transaction report have all
            // been updated.
            OnPropertyChanged(nameof(IsSelected));
        }
    }
}
