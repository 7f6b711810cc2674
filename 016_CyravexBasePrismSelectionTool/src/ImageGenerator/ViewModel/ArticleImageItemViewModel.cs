/*
 * Non-clickable version of ArticleImageClickableItemViewModel, with the same image-building path.
 * Each mlfb becomes an ImageXaml from its ArticleImage path or its BaseXaml content, empty entries
 * fall back to the default image, and mlfbs with neither key are skipped. ArticleImageViewModel
 * creates one of these per slot and gives each its own clone of the default image.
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

    #endregion

    public class ArticleImageItemViewModel : Cyravex.Windows.Prism.ViewModelBase
    {
        /// <summary>
        /// Nullable so Dispose can release it; CreateXamlContent assumes it is set whenever an
        /// empty mlfb reaches it.
        /// </summary>
        private Model.ImageXaml? _defaultImage;

        private IList<Model.ImageXaml>? _imageXamls;

        private IProductService? _productService;

        public ArticleImageItemViewModel(IEnumerable<string> mlfbs, Model.ImageXaml defaultImage, IProductService productService, bool prefersJpeg = false)
        {
            _defaultImage = defaultImage;
            _productService = productService;
            GenerateNewImageUris(mlfbs.ToList(), prefersJpeg);
        }

        public IList<Model.ImageXaml> ImageXamls => _imageXamls ??= new ObservableCollection<Model.ImageXaml>();

        private Model.ImageXaml? CreateXamlContent(string? mlfb, bool prefersJpeg = false)
        {
            if (string.IsNullOrEmpty(mlfb))
            {
                if (_defaultImage!.XamlContent == null)
                {
                    return null;
                }

                return _defaultImage;
            }

            var marketingProperties = _productService!.GetArticleImageProperties(mlfb, null, null);
            string? imagePath = null;
            XElement? xamlContent = null;

            var hasBaseXaml = marketingProperties.ContainsKey("BaseXaml");
            var hasImagePath = marketingProperties.ContainsKey("ArticleImage");

            // Same choice as the clickable item: the path is used when it is present and either
            // preferred or the only option; otherwise BaseXaml is loaded, and with neither key the
            // mlfb is skipped.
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

            // Customize properties are fetched in the path case too, though ImageScaleFactor uses
            // them only when XamlContent is set.
            var imageXaml = new Model.ImageXaml(xamlContent, imagePath)
                            {
                                CustomizeProperties = ImageGeneratorHelper.GetXamlCustomizeProperties(mlfb, _productService)
                            };

            return imageXaml;
        }

        /// <summary>
        /// Resetting each image also resets the default image whenever it was added, which is why
        /// ArticleImageViewModel hands in a clone.
        /// </summary>
        public override void Dispose()
        {
            foreach (var imageXaml in ImageXamls)
            {
                imageXaml.Dispose();
            }

            ImageXamls.Clear();
            _defaultImage = null!;
            _imageXamls = null;
            _productService = null;
        }

        private void GenerateNewImageUris(IList<string>? mlfbs, bool prefersJpeg)
        {
            if (mlfbs == null)
            {
                return;
            }

            if (mlfbs.Count == 0)
            {
                var imageXaml = CreateXamlContent(null);

                if (imageXaml != null)
                {
                    ImageXamls.Add(imageXaml);
                }

                return;
            }

            // Mlfbs are processed in order, so the collection follows the slot's mlfb order, minus
            // the skipped entries.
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
