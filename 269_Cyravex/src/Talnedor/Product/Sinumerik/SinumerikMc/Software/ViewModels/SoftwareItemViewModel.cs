/*
 * List item for one software article whose Count and IsSelected write straight to the SoftwareItem
 * and then commit its model through the update handler. BlockUpdates on the related-articles view
 * model is set for the length of each commit. Selecting or deselecting also adjusts related
 * included, excluded and dependent articles. UpdatingRelatedArticles marks the item that started
 * that cascade so that only this item commits. Max caps the count and is limited by the free space
 * when the item needs it.
 */
using System.Windows;
using Cyravex.Base.Ui.Controls;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.Core.Services;
using Cyravex.Talnedor.Product.Sinumerik.Core.ViewModels;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.Software.Structure;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikMc.Software.ViewModels
{
    internal sealed class SoftwareItemViewModel : ArticleListItemViewModel
    {
        #region Fields

        private readonly IUpdatingRelatedSoftwareArticlesViewModel _relatedSoftwareArticlesViewModel;
        private readonly IUpdateHandler _updateHandler;
        private readonly SoftwareItem _software;

        #endregion

        #region Constructors

        public SoftwareItemViewModel(ILocalizationService localizationService,
                                     IUpdatingRelatedSoftwareArticlesViewModel relatedSoftwareArticlesViewModel,
                                     IUpdateHandler updateHandler, SoftwareItem software, int openSpace,
                                     int maxSoftware, bool needsFreeSpace) : base(localizationService, software)
        {
            _relatedSoftwareArticlesViewModel = relatedSoftwareArticlesViewModel;
            _updateHandler = updateHandler;
            // _software is assigned before Max is computed because Count reads from it.
            _software = software;
            // Example: with needsFreeSpace, openSpace 2, Count 1 and maxSoftware 5, Max is 3. With
            // openSpace 6 the sum 7 exceeds 5, so Max is 5. Without needsFreeSpace, Max is
            // maxSoftware.
            Max = needsFreeSpace ? (openSpace + Count) > maxSoftware ? maxSoftware : openSpace + Count : maxSoftware;
        }

        #endregion

        #region Properties

        public override int Count
        {
            get => _software.Count;

            set
            {
                // An equal value returns early, so setting the same value never commits. Unlike
                // IsSelected, this setter raises no change notification of its own.
                if(Count == value)
                {
                    return;
                }

                _software.Count = value;
                // BlockUpdates is raised only for the length of the commit and lowered right after
                // it.
                _relatedSoftwareArticlesViewModel.BlockUpdates = true;
                _updateHandler.TransactionCompleted(_software.Model);
                _relatedSoftwareArticlesViewModel.BlockUpdates = false;
            }
        }

        public override IconResource Icon
        {
            get
            {
                // Uses the article image when one exists for the Mlfb, otherwise the
                // Software_Black application resource. A new icon object is built on every read.
                var image = new Cyravex.Plugin.ArticleImage(Mlfb).Source;

                return image == null
                    ? new SvgIconResource
                    {
                        SvgIconSource = Application.Current.FindResource("Software_Black")
                    }
                    : new BitmapIconResource
                    {
                        BitmapIconSource = image
                    };
            }
        }

        public override bool IsSelected
        {
            get => _software.IsSelected;

            set
            {
                if(IsSelected == value)
                {
                    return;
                }

                _software.IsSelected = value;

                // ??= sets the marker only when no other item holds it. An item whose selection
                // changes during another item's cascade therefore leaves the marker alone.
                _relatedSoftwareArticlesViewModel.UpdatingRelatedArticles ??= Mlfb;
                _relatedSoftwareArticlesViewModel.DisableIncludingSoftwareArticles(Mlfb, value);
                _relatedSoftwareArticlesViewModel.DisableExcludingSoftwareArticles(Mlfb, value);
                _relatedSoftwareArticlesViewModel.EnableAllDependentSoftwareArticles(Mlfb, value);

                // Example: A is selected and claims the marker. If B changes during the three
                // calls above, B sees A's Mlfb and skips the commit. A then clears the marker and
                // commits once.
                if(_relatedSoftwareArticlesViewModel.UpdatingRelatedArticles == Mlfb)
                {
                    _relatedSoftwareArticlesViewModel.UpdatingRelatedArticles = null;
                }

                if(_relatedSoftwareArticlesViewModel.UpdatingRelatedArticles == null)
                {
                    _relatedSoftwareArticlesViewModel.BlockUpdates = true;
                    _updateHandler.TransactionCompleted(_software.Model);
                    _relatedSoftwareArticlesViewModel.BlockUpdates = false;
                }

                // Raised after the commit, so listeners see the new IsSelected only once the model
                // has been handed over.
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        #endregion
    }
}
