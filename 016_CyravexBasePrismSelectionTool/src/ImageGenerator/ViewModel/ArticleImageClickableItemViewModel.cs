/*
 * View model for a clickable group of article images. The constructor turns each mlfb into an
 * ImageXaml through the product service, falls back to the supplied default image, and collects
 * the results in ImageXamls. ClickImageCommand forwards clicks to the delegate passed in. The
 * images are built once, before the command is created, and nothing here rebuilds them.
 */
namespace Cyravex.Base.Prism.SelectionTool.ImageGenerator.ViewModel
{
    #region Using directives

    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Xml.Linq;

    using Cyravex.Business.SelectionTool.Services;

    using Cyravex.Collections.Generic;

    using Cyravex.Windows.Prism;

    #endregion

    public class ArticleImageClickableItemViewModel : ViewModelBase
    {
        /// <summary>
        /// Handed out as is, not copied, for an empty mlfb, so Dispose can reset this caller-owned
        /// instance.
        /// </summary>
        private Model.ImageXaml _defaultImage;

        private IList<Model.ImageXaml>? _imageXamls;

        private IProductService _productService;

        public ArticleImageClickableItemViewModel(IEnumerable<string> mlfbs, Model.ImageXaml defaultImage, IProductService productService, ClickCommand clickDelegate, bool prefersJpeg = false)
        {
            _defaultImage = defaultImage;
            _productService = productService;
            ClickCommandExecuted = clickDelegate;

            GenerateNewImageUris(mlfbs.ToList(), prefersJpeg);
            CreateCommands();
        }

        private ClickCommand ClickCommandExecuted { get; set; }

        public delegate void ClickCommand();

        public DelegateCommand ClickImageCommand { get; set; }

        /// <summary>
        /// Created lazily, so after Dispose nulls the field, a later read yields a fresh empty
        /// collection rather than null.
        /// </summary>
        public IList<Model.ImageXaml> ImageXamls => _imageXamls ??= new ObservableCollection<Model.ImageXaml>();

        /// <summary>
        /// Invokes the ClickCommand given to the constructor; a null delegate would throw on click.
        /// </summary>
        private void ClickImageCommandExecuted()
        {
            ClickCommandExecuted();
        }

        private void CreateCommands()
        {
            ClickImageCommand = new DelegateCommand(ClickImageCommandExecuted);
        }

        private Model.ImageXaml? CreateXamlContent(string? mlfb, bool prefersJpeg = false)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                if (_defaultImage.XamlContent == null)
                {
                    return null;
                }
                
                return _defaultImage;
            }

            var marketingProperties = _productService.GetArticleImageProperties(mlfb, null, null);
            string? imagePath = null;
            XElement? xamlContent = null;

            var hasBaseXaml = marketingProperties.ContainsKey("BaseXaml");
            var hasImagePath = marketingProperties.ContainsKey("ArticleImage");

            // && binds tighter than ||, so the image path wins when it exists and either a JPEG is
            // preferred or there is no BaseXaml. With both keys and prefersJpeg false, the XAML is
            // loaded; with neither key, the mlfb yields nothing.
            if (hasImagePath && prefersJpeg || !hasBaseXaml && hasImagePath)
            {
                imagePath = marketingProperties.GetKeyValue("ArticleImage");
            }
            else if (hasBaseXaml)
            {
                xamlContent = XElement.Load(marketingProperties.GetKeyValue("BaseXaml"));
            }
            else
            {
                return null;
            }

            var imageXaml = new Model.ImageXaml(xamlContent, imagePath)
                            {
                                CustomizeProperties = ImageGeneratorHelper.GetXamlCustomizeProperties(mlfb, _productService)
                            };

            return imageXaml;
        }

        /// <summary>
        /// Resetting each image also resets the default image whenever it was added to the
        /// collection.
        /// </summary>
        public override void Dispose()
        {
            foreach (var imageUri in ImageXamls)
            {
                imageUri.Dispose();
            }

            ImageXamls.Clear();
            _defaultImage = null!;
            _imageXamls = null;
            _productService = null!;
        }

        private void GenerateNewImageUris(IList<string>? mlfbs, bool prefersJpeg)
        {
            if (mlfbs == null)
            {
                return;
            }

            // An empty list still shows the default image if it has XAML; each null or empty entry
            // in a non-empty list maps to that same default instance.
            if (mlfbs.Count == 0)
            {
                var imageXaml = CreateXamlContent(null);

                if (imageXaml != null)
                {
                    ImageXamls.Add(imageXaml);
                }

                return;
            }

            foreach (var mlfb in mlfbs)
            {
                var imageXaml = CreateXamlContent(mlfb, prefersJpeg);

                if (imageXaml != null)
                {
                    ImageXamls.Add(imageXaml);
                }
            }
        }
    }
}
