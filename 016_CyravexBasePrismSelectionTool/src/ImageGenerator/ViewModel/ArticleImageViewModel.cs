/*
 * Top-level view model for a rack of article images. RefreshRackImage rebuilds
 * ArticleImageItemViewModels with one ArticleImageItemViewModel per slot, each given that slot's
 * mlfbs, the product service and its own default image. RefreshSlotImage wraps a single slot as a
 * one-slot rack. Each refresh first disposes and clears the previous items through Reset.
 */
namespace Cyravex.Base.Prism.SelectionTool.ImageGenerator.ViewModel
{
    #region Using directives

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.SelectionTool.Services;
    using Cyravex.ServiceLocation;

    #endregion

    public class ArticleImageViewModel : Cyravex.Windows.Prism.ViewModelBase
    {
        private IList<ArticleImageItemViewModel>? _articleImageItemViewModels;

        private Model.ImageXaml? _defaultImage;

        private IProductService? _productService;

        /// <summary>
        /// Builds no items; a later RefreshRackImage or RefreshSlotImage call does that.
        /// </summary>
        public ArticleImageViewModel(Model.ImageXaml? defaultImage, IProductService productService)
        {
            _defaultImage = defaultImage;
            _productService = productService;
        }

        /// <summary>
        /// The base constructor call runs first, so a null mlfbs list throws ArgumentNullException
        /// from ToList before the ArticleImageException below.
        /// </summary>
        public ArticleImageViewModel(Identifiable item, IEnumerable<string?>? mlfbs)
            : this(new List<IEnumerable<string?>>
            {
                mlfbs!.ToList()
            })
        {
            if (mlfbs == null)
            {
                throw new ArticleImageException("Mlfbs are null.");
            }
        }

        /// <summary>
        /// Takes the product service from the service locator and leaves _defaultImage null, so
        /// each slot gets an empty ImageXaml as its default and empty slots show no image.
        /// </summary>
        public ArticleImageViewModel(IEnumerable<IEnumerable<string?>> slots)
        {
            if (slots == null)
            {
                throw new ArticleImageException("Slots are null.");
            }

            // Must be resolved before RefreshRackImage, which passes it to every item.
            _productService = ServiceLocator.Current.GetInstance<IProductService>();
            RefreshRackImage(slots);
        }

        public override void Dispose()
        {
            Reset();
            _articleImageItemViewModels = null!;
            _productService = null!;
            _defaultImage = null;
        }

        public IList<ArticleImageItemViewModel> ArticleImageItemViewModels => _articleImageItemViewModels ??= new ObservableCollection<ArticleImageItemViewModel>();

        public void RefreshSlotImage(IEnumerable<string?>? slotMlfbs, bool prefersJpeg = false)
        {
            if (slotMlfbs == null)
            {
                throw new ArticleImageException("Mlfbs are null.");
            }

            RefreshRackImage(new List<IEnumerable<string?>>
            {
                slotMlfbs
            }, prefersJpeg);
        }

        public void RefreshRackImage(IEnumerable<IEnumerable<string?>>? rackMlfbs, bool prefersJpeg = false)
        {
            if (rackMlfbs == null)
            {
                throw new ArticleImageException("Rack mlfbs are null.");
            }

            // Old items are disposed and cleared before the new ones are built, so the collection
            // never mixes old and new slots.
            Reset();

            foreach (var slotMlfbs in rackMlfbs)
            {
                // A clone means an item's Dispose resets only its own copy, not the shared
                // default; without a default, each slot gets an empty ImageXaml.
                ArticleImageItemViewModels.Add(_defaultImage == null
                                                   ? new ArticleImageItemViewModel(slotMlfbs!, new Model.ImageXaml(null, null), _productService!, prefersJpeg)
                                                   : new ArticleImageItemViewModel(slotMlfbs!, (Model.ImageXaml)_defaultImage.Clone(), _productService!, prefersJpeg));
            }
        }

        public override void Reset()
        {
            foreach (var articleImageViewModel in ArticleImageItemViewModels)
            {
                articleImageViewModel.Dispose();
            }

            // The lazy getter above creates the list on demand, so Reset also works before any
            // items exist.
            ArticleImageItemViewModels?.Clear();
        }
    }
}
