/*
 * Shows desktop news popups fetched from the cloud service each time a project view is activated.
 * CheckForNews does nothing without an internet connection, downloads the news and keeps only
 * those inside their date window. It prunes stored hidden-popup ids that match no current news,
 * then passes the rest to the presenter as localized popup data with decoded pictures. Hidden ids
 * live in the app settings, so an id stays hidden only while news with that id is still current.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;
using Cyravex.Base.Prism.SelectionTool.Messages;
using Cyravex.Base.Prism.SelectionTool.Models;
using Cyravex.Base.Prism.SelectionTool.Popups.Presenter;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Base.Services;
using Cyravex.Base.Web;
using Cyravex.Logging;
using Cyravex.Messaging;
using Cyravex.TstCloud.Business;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Services;

/// <summary>
/// Service for the custom desktop news popup.
/// </summary>
public class DesktopNewsPopUpService : IDesktopNewsPopUpService
{
    private readonly IProductService _productService;
    private readonly IHttpService _httpService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IConnectionService _connectionService;
    private readonly IUrlService _urlService;
    private readonly IAppSettings _appSettings;
    private readonly IDesktopNewsPopUpPresenter _desktopNewsPopUpPresenter;

    public DesktopNewsPopUpService(IMessenger messenger, IProductService productService, IHttpService httpService,
        ILocaleAppComponent localeAppComponent, IConnectionService connectionService, IUrlService urlService,
        IAppSettings appSettings, IDesktopNewsPopUpPresenter desktopNewsPopUpPresenter)
    {
        _productService = productService;
        _httpService = httpService;
        _localeAppComponent = localeAppComponent;
        _connectionService = connectionService;
        _urlService = urlService;
        _appSettings = appSettings;
        _desktopNewsPopUpPresenter = desktopNewsPopUpPresenter;

        // The subscription is made in the constructor, so news is checked again on every
        // activation, not just the first.
        messenger.Subscribe<ProjectViewActivatedTechMessage>(OnProjectViewActivatedTechMessage);
    }

    private void OnProjectViewActivatedTechMessage(ProjectViewActivatedTechMessage navigationTechMessage)
    {
        // Always check first for news.
        CheckForNews();
    }
    private void CheckForNews()
    {
        if (!_connectionService.CheckInternetConnection())
            return;

        var desktopNewsInTime = GetNews().ToList();

        // Cleanup and display both use this one snapshot taken before cleanup; ids removed during
        // cleanup stay in it, which is harmless because they match no current news.
        var hiddenPopupIds = _appSettings.GetHiddenPopupIds().ToList();

        // Delete those popup ids from the hidden popups, which are not given by the news anymore.
        CleanupHiddenPopupIds(desktopNewsInTime, hiddenPopupIds);

        // Display each popup only once, if it is not hidden
        ShowNotHiddenPopUps(desktopNewsInTime, hiddenPopupIds);
    }

    private void ShowNotHiddenPopUps(ICollection<DesktopNews> desktopNews, ICollection<string> hiddenPopupIds)
    {
        if (!desktopNews.Any())
        {
            return;
        }

        // Select is deferred, so each MediaPopUpData, including its picture decoding, is built
        // only when the presenter enumerates the sequence.
        var notHiddenNews = desktopNews
            .Where(dn => !hiddenPopupIds.Contains(dn.Id.ToString()))
            .Select(MediaPopUpData);

        _desktopNewsPopUpPresenter.ShowDesktopNewsPopups(notHiddenNews);
    }

    private void CleanupHiddenPopupIds(ICollection<DesktopNews> desktopNewsInTime, IEnumerable<string> hiddenPopupIds)
    {
        foreach (var popupId in hiddenPopupIds)
        {
            // Ids are compared in string form because the settings hand back hidden ids as
            // strings.
            if (!desktopNewsInTime.Select(dn => dn.Id.ToString()).Contains(popupId))
            {
                _appSettings.RemoveHiddenPopupId(popupId);
            }
        }
    }

    private IEnumerable<DesktopNews> GetNews()
    {
        var uri = _urlService.GetTstCloudUrl("Api/DesktopNews/GetData");

        // A failure of the HTTP call or its deserialization is logged and becomes an empty result,
        // and a null response also counts as no news, so a failed download just means no popups.
        try
        {
            var desktopNewsInTime = _httpService.Get<ICollection<DesktopNews>>(uri);

            return desktopNewsInTime == null ? Array.Empty<DesktopNews>() : desktopNewsInTime.Where(IsInTime);
        }
        catch (Exception e)
        {
            GLog.Error(this, e);
            return Array.Empty<DesktopNews>();
        }
    }

    //
    // Check if the current date is between the start and end date of the News
    //
    private static bool IsInTime(DesktopNews desktopNews)
    {
        // Only the date is relevant, not the time
        var startDate = desktopNews.StartDate?.Date;
        var endDate = desktopNews.EndDate?.Date;
        var currentDate = DateTime.Now.Date;

        // A missing start date makes this comparison false and a missing end date is rejected
        // below, so news needs both dates. Example: start yesterday and end today gives true;
        // start tomorrow gives false whatever the end.
        if (startDate <= currentDate)
        {
            if (endDate == null)
            {
                return false;
            }

            return endDate >= currentDate;
        }

        return false;
    }

    private MediaPopUpData MediaPopUpData(DesktopNews news)
    {
        // Cultures whose two-letter language is German get the De texts, link and picture, and
        // every other culture gets the En ones. The link fills two constructor slots and both
        // trailing strings stay empty.
        return _localeAppComponent.CurrentCulture.TwoLetterISOLanguageName.ToUpper() == "DE"
            ?
            new MediaPopUpData(news.InfoTextDe, news.HeaderDe, news.ModalHeaderDe, news.LinkDe, news.LinkDe, ConvertToImage(news.PictureDe), string.Empty, string.Empty, news.Id.ToString())
            :
            new MediaPopUpData(news.InfoTextEn, news.HeaderEn, news.ModalHeaderEn, news.LinkEn, news.LinkEn, ConvertToImage(news.PictureEn), string.Empty, string.Empty, news.Id.ToString());

    }

    private IGraphicPresenterArea ConvertToImage(string base64String)
    {
        //
        // Format can be
        // data:image/jpeg;base64,/9j/4AAQSkZJR...
        // data:image/png;base64,/9j/4AAQSkZJR...
        if (string.IsNullOrEmpty(base64String))
        {
            // Empty picture data gives an empty-image placeholder instead of null, so every popup
            // gets an image area.
            return new ImageViewModel(null, new GraphicMetaInfos(_productService, ImageTypes.EmptyImage),
                string.Empty, false);
        }

        // Strips a data URI header such as "data:image/png;base64," before decoding.
        var trimmedString = ConvertBase64String(base64String);

        byte[] imageBytes;
        try
        {
            imageBytes = Convert.FromBase64String(trimmedString);
        }
        catch (FormatException e)
        {
            // Invalid picture data gives an empty image placeholder instead of failing.
            GLog.Error(this, e);
            return new ImageViewModel(null, new GraphicMetaInfos(_productService, ImageTypes.EmptyImage),
                string.Empty, false);
        }

        var image = new BitmapImage();
        image.BeginInit();
        // The picture bytes were decoded above.
        image.StreamSource = new MemoryStream(imageBytes);
        image.EndInit();
        // Freezing makes the finished bitmap read-only and usable from threads other than the one
        // that created it.
        image.Freeze();
        return new ImageViewModel(image, new GraphicMetaInfos(_productService, ImageTypes.ProductImage),
            string.Empty, false);
    }

    private static string ConvertBase64String(string base64String)
    {
        // Example: "data:image/png;base64,AAAA" splits into two parts and yields "AAAA", while a
        // bare "AAAA" yields itself. Input with more than one comma returns only the text before
        // the first comma.
        var inputArray = base64String.Split(',');
        
        if (inputArray.Length != 2)
            return inputArray[0]; // well, this is it then  

        // Length == 2 => everything is fine and we have a valid Header declaration for the picutre
        return inputArray[1];
    }
}
