/*
 * Presents one carousel start page. Its title, group and subtitle properties are text keys read
 * from the page content. The image and thumbnail presenters are built from the page Id on first
 * access and cached. The constructor subscribes to the text provider's TextChanged, and a culture
 * change re-raises notifications for the three key properties. Dispose unsubscribes and disposes
 * both presenters, so owners must dispose each page; PromotionViewModel does this in ClearPages.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.ValueObjects.StartPages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.ServiceLocation;
using Cyravex.Text;
using Cyravex.Windows.Prism;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

namespace Cyravex.SelectionTool.Program.Modules.PortalStart.ViewModels
{
    public class PageViewModel : ViewModelBase
    {
        /// <summary>
        /// Null until Image is first read and again after Dispose.
        /// </summary>
        private IGraphicPresenterArea _image;

        private readonly IProductService _productService = default!;

        private readonly ITextProvider<string> _textProvider = default!;

        private IGraphicPresenterArea _thumbnail;

        internal StartPage Media;

        public PageViewModel(StartPage media)
        {
            Media = media;
            _textProvider = ServiceLocator.Current.GetInstance<ITextProvider<string>>();
            // Holding this subscription keeps the page referenced by the text provider until
            // Dispose removes it.
            _textProvider.TextChanged += OnCultureChanged;
            _productService = ServiceLocator.Current.GetInstance<IProductService>();
        }

        public string? GroupId => Media.Content?.Group;

        public bool HasPopup => (null != Media.Popup);

        public IGraphicPresenterArea Image
        {
            get
            {
                if (null != _image)
                {
                    return _image;
                }

                // The image is created on first access and cached. It uses ImageTypes.Normal, while
                // the thumbnail uses ImageTypes.Thumbnail.
                var metaInfos = new GraphicMetaInfos(_productService, ImageTypes.Normal) { StretchNone = true };
                _image = GraphicPresenterFactory.GetGraphicPresenter(Media.Id, metaInfos);

                return _image;
            }
        }

        public StartPageTypes PageType => Media.Content.MediaType;

        public string? SubTitleId => Media.Content?.SubTitle;

        public IGraphicPresenterArea Thumbnail
        {
            get
            {
                if (null != _thumbnail)
                {
                    return _thumbnail;
                }

                var metaInfos = new GraphicMetaInfos(_productService, ImageTypes.Thumbnail) { StretchNone = true };
                _thumbnail = GraphicPresenterFactory.GetGraphicPresenter(Media.Id, metaInfos);

                return _thumbnail;
            }
        }

        public string? TitleId => Media.Content?.Title;

        public override void Dispose()
        {
            base.Dispose();
            if (null != _textProvider)
            {
                _textProvider.TextChanged -= OnCultureChanged;
            }

            _image?.Dispose();
            // Resetting to null lets a read after Dispose build a new presenter instead of
            // returning a disposed one.
            _image = null;

            _thumbnail?.Dispose();
            _thumbnail = null;
        }
        
        /// <summary>
        /// The key values do not change. The notifications prompt bindings on these keys to read
        /// them again under the new culture.
        /// </summary>
        private void OnCultureChanged(System.Globalization.CultureInfo newCultureInfo)
        {
            RaisePropertyChanged("TitleId");
            RaisePropertyChanged("GroupId");
            RaisePropertyChanged("SubTitleId");
        }
    }
}
