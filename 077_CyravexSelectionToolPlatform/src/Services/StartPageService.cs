// Missing from the first commit: the start pages of the carousel (267 registers it for IStartPageService), read from and written to the media informations file (JSON) that the settings name under the data folder.
using System.IO;
using System.Text.Json;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.ValueObjects.StartPages;
using Cyravex.Business.Configuration;

namespace Cyravex.SelectionTool.Platform.Services;

public class StartPageService : IStartPageService
{
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };

    private readonly IConfiguration _configuration;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly IXmlResourceService _xmlResourceService;

    public StartPageService(IConfiguration configuration, IXmlResourceService xmlResourceService, ILocaleAppComponent localeAppComponent)
    {
        _configuration = configuration;
        _xmlResourceService = xmlResourceService;
        _localeAppComponent = localeAppComponent;
    }

    /// <summary>
    /// The carousel of the current culture's file ("MediaInformations_de-DE.json" beside "MediaInformations.json",
    /// as the data folder names its language files) when there is one, else of the common file; no pages when neither
    /// exists.
    /// </summary>
    public StartPagesCarousel GetFilteredStartPagesCarousel()
    {
        var path = GetCarouselPath();
        var culturePath = Path.Combine(Path.GetDirectoryName(path)!,
            $"{Path.GetFileNameWithoutExtension(path)}_{_localeAppComponent.CurrentCulture.Name}{Path.GetExtension(path)}");

        return GetStartPagesCarousel(System.IO.File.Exists(culturePath) ? culturePath : path) ?? new StartPagesCarousel();
    }

    /// <summary>
    /// The carousel of the common file; null when there is none.
    /// </summary>
    public StartPagesCarousel GetStartPagesCarousel()
    {
        return GetStartPagesCarousel(GetCarouselPath());
    }

    /// <summary>
    /// The carousel that the file holds; null when the file does not exist.
    /// </summary>
    public StartPagesCarousel GetStartPagesCarousel(string startPagesCarouselFilePath)
    {
        if (!System.IO.File.Exists(startPagesCarouselFilePath))
        {
            return null;
        }

        using var stream = System.IO.File.OpenRead(startPagesCarouselFilePath);
        return JsonSerializer.Deserialize<StartPagesCarousel>(stream, JsonOptions);
    }

    public void WriteInformations(StartPagesCarousel carousel)
    {
        WriteInformations(carousel, GetCarouselPath());
    }

    public void WriteInformations(StartPagesCarousel carousel, string startPageCarouselPath)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(startPageCarouselPath)!);
        System.IO.File.WriteAllText(startPageCarouselPath, JsonSerializer.Serialize(carousel, JsonOptions));
    }

    private string GetCarouselPath()
    {
        return Path.Combine(_xmlResourceService.GetDataLocation(), _configuration.MediaInformationsPath ?? string.Empty,
            _configuration.MediaInformationsFile);
    }
}
