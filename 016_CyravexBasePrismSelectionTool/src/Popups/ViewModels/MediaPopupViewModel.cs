/*
 * Backs a media popup built from MediaPopUpData. Title and link text are derived once at
 * construction, and the image is created on first read when the data brings none. The hide flag
 * writes through to app settings, and a command opens the link.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using System;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Exceptions;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Logging;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.Base.Prism.SelectionTool.Popups.ViewModels
{
    public class MediaPopupViewModel : BasePopupViewModel
    {
        private readonly IProductService _productService;

        private readonly IAppSettings _appSettings;

        private readonly string _newsId;

        private readonly string _mediaId;

        private IGraphicPresenterArea _image;

        private bool _popUpHidden;

        /// <summary>
        /// appSettings may be left null only if PopUpHidden is never set, because its setter calls
        /// into the settings.
        /// </summary>
        public MediaPopupViewModel(MediaPopUpData data, IProductService productService, IAppSettings appSettings = null, bool isHideOptionVisible = false)
        {
            _productService = productService;
            _appSettings = appSettings;
            Description = data.Description;
            Headline = data.Headline;
            // Example: group "Tips" and title "Export" give "Tips: Export"; a null or empty group
            // leaves the title unchanged.
            Title = string.IsNullOrEmpty(data.Group) ? data.Title : $"{data.Group}: {data.Title}";
            Url = data.Url;
            // When no link text is given, the URL itself is shown.
            UrlText = string.IsNullOrEmpty(data.UrlText) ? data.Url : data.UrlText;
            _mediaId = data.MediaId;
            IsHideOptionVisible = isHideOptionVisible;
            _image = data.Image;
            _newsId = data.NewsId;
        }

        public string Description { get; set; }

        public string Headline { get; set; }

        public string Title { get; }

        public string Url { get; set; }

        public string UrlText { get; }

        public bool IsHideOptionVisible { get; set; }

        public bool PopUpHidden
        {
            get => _popUpHidden;
            set
            {
                _popUpHidden = value;
                // The id is added or removed on every set, even when the value does not change,
                // and no property change is raised.
                if (value) _appSettings.AddHiddenPopupId(_newsId);
                else _appSettings.RemoveHiddenPopupId(_newsId);
            }
        }

        public IGraphicPresenterArea Image
        {
            get
            {
                // A supplied image is returned as is; otherwise one is built from _mediaId as an
                // unstretched external graphic and cached for later reads.
                if (_image != null)
                    return _image;

                var imageMetaInfos = new GraphicMetaInfos(_productService, ImageTypes.EXTERNAL_GRAPHIC)
                {
                    StretchNone = true
                };

                _image = GraphicPresenterFactory.GetGraphicPresenter(_mediaId, imageMetaInfos);
                return _image;
            }
        }

        public DelegateCommand<string> OpenInternetCommand { get; private set; }

        private void OnOpenInternetCommandExecute(string url)
        {
            // Null or empty URLs are ignored. If starting the process fails, the error is logged
            // as a PortalStartException that wraps the cause, and it is not rethrown.
            if (string.IsNullOrEmpty(url))
                return;

            try
            {
                ProcessHelper.StartProcess(url);
            }
            catch (Exception ex)
            {
                var castException = new PortalStartException($"url could not open. (url:'{url}')", ex);
                GLog.Error(this, castException);
            }
        }

        /// <summary>
        /// The command stays null until this runs; once created, it can always execute.
        /// </summary>
        protected override void RegistCommands()
        {
            base.RegistCommands();
            OpenInternetCommand = new DelegateCommand<string>(OnOpenInternetCommandExecute, _ => true);
        }
    }
}
