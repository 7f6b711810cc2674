/*
 * Resolves graphic image files for the selection tool and merges graphic area settings. Graphic
 * properties come from a start-page media cache, built once in the constructor, or from the
 * product database. GetGraphicFullPath maps them to an absolute file under the configured graphics
 * path after edition replacements, and falls back to extracting the file from a zip archive named
 * after the image type. GetFilteredGraphicFullPath writes color-filtered PNG copies into a network
 * images directory. Both directory roots are resolved lazily into static fields shared by every
 * instance, and two static locks serialize the file writes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using System.Windows.Media.Imaging;
using Cyravex.Base.Exceptions;
using Cyravex.Base.Services;
using Cyravex.Base.Services.Graphics;
using Cyravex.Base.Services.Resources;
using Cyravex.Base.ValueObjects.StartPages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Logging;
using Cyravex.SelectionTool.Platform.Data.DatabaseService;
using Cyravex.Business.SelectionTool.Services.Editions;

namespace Cyravex.SelectionTool.Platform.Services
{
    public class GraphicService : IGraphicService
    {
        /// <summary>
        /// Static, so the first instance that resolves a directory fixes it for the whole process;
        /// later instances never re-read their own configuration. Null means not resolved yet, so
        /// unresolvable settings are retried on every access.
        /// </summary>
        private static string? _networkImagesDirectory;
        private static string? _extractedImagesDirectory;

        /// <summary>
        /// Keyed by start page Id and filled only by LoadMediaInformation during construction;
        /// afterwards it is only read. Every stored list holds one or two entries, which
        /// GetGraphicPropertiesForExternalMedia relies on.
        /// </summary>
        private readonly Dictionary<string, IReadOnlyCollection<MediaProperty>> _externalMediaCache = new Dictionary<string, IReadOnlyCollection<MediaProperty>>();

        private readonly Cyravex.Business.Configuration.IConfiguration _configuration;
        private readonly IProductDatabaseService _databaseService;
        private readonly IDataSourceExtension _dataSourceExtension;
        private readonly IEditionsService _editionsService;
        private readonly IImageResourceService _imageResourceService;
        private readonly IStartPageService _startPageService;

        public GraphicService(IImageResourceService imageResourceService, IProductDatabaseService databaseService, IEditionsService editionsService,
            IStartPageService startPageService, IDataSourceExtension dataSourceExtension, Cyravex.Business.Configuration.IConfiguration configuration)
        {
            _imageResourceService = imageResourceService;
            _databaseService = databaseService;
            _editionsService = editionsService;
            _startPageService = startPageService;
            _dataSourceExtension = dataSourceExtension;
            _configuration = configuration;

            // Runs in the constructor, so the start page service must already work here, and the
            // cache reflects the carousel as it was at construction time.
            LoadMediaInformation();
        }

        /// <summary>
        /// Combines the expanded shared content path with the extracted graphics path and prefixes
        /// the application base directory when the result is relative. For example, "Content" plus
        /// "Extracted" gives BaseDirectory\Content\Extracted. Returns null when either setting is
        /// missing or the path is not a valid URI.
        /// </summary>
        private string ExtractedImagesDirectory
        {
            get
            {
                if (_extractedImagesDirectory != null)
                {
                    return _extractedImagesDirectory;
                }

                // we use the directory of shared content, as we extract from a zip archive stored in shared content -
                // in the configuration it is stored relative
                var sharedContentPath = _configuration.SharedContentPath;
                var extractedGraphicsPath = _configuration.ExtractedGraphicsPath;

                // Returns without caching, so a missing setting is checked again on every call.
                if (string.IsNullOrEmpty(extractedGraphicsPath) || string.IsNullOrEmpty(sharedContentPath))
                {
                    return null;
                }

                // Path.Combine drops the shared content part entirely when the extracted graphics
                // path is itself rooted.
                var directoryPath = Path.Combine(Environment.ExpandEnvironmentVariables(sharedContentPath), extractedGraphicsPath);

                // we need to check, if we have to combine with app directory
                if (!Uri.TryCreate(directoryPath, UriKind.RelativeOrAbsolute, out var destinationPathUri))
                {
                    return null;
                }

                if (destinationPathUri.IsAbsoluteUri)
                {
                    _extractedImagesDirectory = directoryPath;
                }
                else
                {
                    _extractedImagesDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, directoryPath);
                }

                // The directory is created only on the first successful resolution; later calls
                // return the cached path early, so a directory deleted afterwards is not recreated
                // here.
                if (!Directory.Exists(_extractedImagesDirectory))
                {
                    Directory.CreateDirectory(_extractedImagesDirectory);
                }

                return _extractedImagesDirectory;
            }
        }

        /// <summary>
        /// Same resolution rules as ExtractedImagesDirectory, but this getter does not create the
        /// directory; GetFilteredGraphicFullPath creates the per-type subdirectories itself.
        /// </summary>
        private string NetworkImagesDirectory
        {
            get
            {
                if (_networkImagesDirectory != null)
                {
                    return _networkImagesDirectory;
                }

                var sharedContentPath = _configuration.SharedContentPath;
                var networkGraphicPath = _configuration.NetworkGraphicsPath;

                if (string.IsNullOrEmpty(networkGraphicPath) || string.IsNullOrEmpty(sharedContentPath))
                {
                    return null;
                }

                var directoryPath = Path.Combine(Environment.ExpandEnvironmentVariables(sharedContentPath), networkGraphicPath);

                // we need to check, if we have to combine with app directory
                if (!Uri.TryCreate(directoryPath, UriKind.RelativeOrAbsolute, out var destinationPathUri))
                {
                    return null;
                }

                if (destinationPathUri.IsAbsoluteUri)
                {
                    _networkImagesDirectory = directoryPath;
                    return _networkImagesDirectory;
                }

                _networkImagesDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, directoryPath);
                return _networkImagesDirectory;
            }
        }

        /// <summary>
        /// Resolves a template chain. An entry with AreaName "GraphicAreaTemplate" carries the
        /// parent template id in its Property field. The parent's properties are loaded, overridden
        /// or extended by this level's entries, and then merged again with their own parent.
        /// Example: child {template P, (Border, Color)=red} and parent P {(Border, Color)=blue,
        /// (Border, Width)=2} give {(Border, Color)=red, (Border, Width)=2}.
        /// </summary>
        private IEnumerable<GraphicAreaProperty> FilterGraphicAreaPropertiesInheritances(IEnumerable<GraphicAreaProperty> graphicAreaProperties)
        {
            // A null input is treated as an empty list.
            var areaProperties = graphicAreaProperties?.ToList() ?? new List<GraphicAreaProperty>();

            var parentTemplateProperty = areaProperties.FirstOrDefault(property => property.AreaName == "GraphicAreaTemplate");

            // return the normal properties, if there are no inherited properties or no InheritProperties were found
            if (string.IsNullOrEmpty(parentTemplateProperty?.Property))
            {
                return areaProperties;
            }

            var parentTemplateId = parentTemplateProperty.Property;

            // get template of parent
            var parentTemplateProperties = _databaseService.GetGraphicAreaProperties(parentTemplateId).ToList();

            // A parent without properties discards the whole chain, including this level's own
            // entries, so the caller gets an empty list.
            if (!parentTemplateProperties.Any())
            {
                GLog.Error(this, new Exception($"parent template '{parentTemplateId}' has no properties"));
                return new List<GraphicAreaProperty>();
            }

            // merge the parent template with the current properties (override parent properties, if the current property is not null or empty)
            foreach (var areaProperty in areaProperties.Where(property => property.AreaName != "GraphicAreaTemplate"))
            {
                // Entries match on both AreaName and Property; the pair acts as the key of a
                // setting.
                var property = parentTemplateProperties.FirstOrDefault(p => p.AreaName == areaProperty.AreaName && p.Property == areaProperty.Property);

                if (property == null)
                {
                    parentTemplateProperties.Add(areaProperty);
                }
                else
                {
                    // The child's value replaces the parent's value whatever it contains,
                    // including an empty value.
                    property.Value = areaProperty.Value;
                }
            }

            // merge the parent property inheritance if there is one
            return FilterGraphicAreaPropertiesInheritances(parentTemplateProperties);
        }

        /// <summary>
        /// Zip lookup used when the resolved file does not exist. The archive is
        /// BaseDirectory\GraphicsPath\&lt;ImageType&gt;.zip, and the file is extracted to
        /// ExtractedImagesDirectory\&lt;ImageType&gt;\&lt;Path&gt;. For ImageType Thumbnail and
        /// Path "a.png" with GraphicsPath "Graphics", that means Graphics\Thumbnail.zip and
        /// Extracted\Thumbnail\a.png. Any missing piece yields an empty string.
        /// </summary>
        private string GetExtractedGraphicFullPath(GraphicProperties properties)
        {
            var relativeSharedContentPath = Path.Combine(_configuration.GraphicsPath, properties.ImageType + ".zip");
            var zipFilePath = string.Intern(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativeSharedContentPath));
            if (!System.IO.File.Exists(zipFilePath))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(ExtractedImagesDirectory))
            {
                return string.Empty;
            }

            var extractedFilePath = Path.Combine(Path.Combine(ExtractedImagesDirectory, properties.ImageType.ToString()!), properties.Path);

            // The static lock spans all instances. The existence check is repeated inside it
            // because ExtractToFile without overwrite throws when the target already exists, which
            // two concurrent extractions of the same file would otherwise cause.
            lock (ExtractedGraphicLock)
            {
                // (521) return image path if we already have extracted the file

                if (System.IO.File.Exists(extractedFilePath))
                {
                    return extractedFilePath;
                }

                var directoryName = Path.GetDirectoryName(extractedFilePath);
                if (string.IsNullOrEmpty(directoryName))
                {
                    return string.Empty;
                }

                // create missing directories
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }

                // read the file from the zip archive (521) we do not use the file path in the archive, we search for file name ignoring inner paths,
                // as we want to be able to reorganize the graphics without updating harddrives of already deployed clients
                using ZipArchive archive = ZipFile.Open(zipFilePath, ZipArchiveMode.Read);
                // Compares against the entry's file name only, case-insensitive in the current
                // culture, so only a Path that is a bare file name can match, and the first entry
                // with that name wins.
                var graphicFile = archive.Entries.FirstOrDefault(item => string.Equals(item.Name, properties.Path, StringComparison.CurrentCultureIgnoreCase));
                if (graphicFile == null)
                {
                    return string.Empty;
                }

                graphicFile.ExtractToFile(extractedFilePath);
                return extractedFilePath;
            }
        }

        /// <summary>
        /// The indexer throws for an unknown id, so callers must check ContainsKey first, as
        /// GetGraphicProperties does. If the requested type is absent, the page's first media is
        /// used but the requested ImageType is still reported. A Thumbnail request for a page with
        /// only a Normal entry returns the Normal path labelled Thumbnail.
        /// </summary>
        private GraphicProperties GetGraphicPropertiesForExternalMedia(string sourceId, ImageTypes imageType)
        {
            // external media is stored in cache on startup

            var properties = _externalMediaCache[sourceId];

            var property = properties.FirstOrDefault(media => media.ImageType == imageType) ?? properties.First();

            return new GraphicProperties
            {
                SourceId = sourceId,
                ScaleFactor = 1,
                ImageType = imageType,
                FromEdition = false,

                Path = property.Path
            };

        }

        /// <summary>
        /// Pages with content are grouped by Id. A page gets a Normal entry only when all its pages
        /// share one (Source, MediaType) pair, and a Thumbnail entry only when all share one
        /// thumbnail. Anonymous types compare by value, so identical pairs fall into one group.
        /// Pages that end up with no entries are not cached and are looked up in the database
        /// instead.
        /// </summary>
        private void LoadMediaInformation()
        {
            var carousel = _startPageService.GetStartPagesCarousel();

            if (carousel is null)
            {
                return;
            }

            // Grouping by Id keeps every cache key unique, so the Add at the end of the loop
            // cannot hit a duplicate key.
            foreach (var carouselPageId in carousel.Pages.Where(media => media.Content is not null).GroupBy(page => page.Id))
            {
                var properties = new List<MediaProperty>();

                // we only handle one content per start page
                // -> group pages by their media type and path

                var carouselPage = carouselPageId.Key;

                var mediaTypes = carouselPageId.GroupBy(page => new { page.Content.Source, page.Content.MediaType }).ToList();

                if (mediaTypes.Count == 1)
                {
                    // Only the source is stored; the media type serves just to detect conflicting
                    // contents.
                    properties.Add(new MediaProperty(ImageTypes.Normal, mediaTypes.First().Key.Source));
                }
                else
                {
                    GLog.Warning("Multiple paths and media types are currently not supported per start page.");
                }

                // Pages without a thumbnail form a single group with a null source, which is
                // cached as a Thumbnail entry with a null path.
                var thumbnails = carouselPageId.GroupBy(page => new { Source = page.Thumbnail }).ToList();

                if (thumbnails.Count == 1)
                {
                    properties.Add(new MediaProperty(ImageTypes.Thumbnail, thumbnails.First().Key.Source));
                }
                else
                {
                    GLog.Warning("Multiple paths for thumbnails per start page are currently not supported.");
                }

                if (properties.Count > 0)
                {
                    _externalMediaCache.Add(carouselPage, properties);
                }
            }
        }

        /// <summary>
        /// Static locks, one per output folder, serialize file creation across all instances.
        /// </summary>
        private static readonly object FilteredGraphicLock = new object();
        private static readonly object ExtractedGraphicLock = new object();

        /// <summary>
        /// Network and NoAccess both resolve to a file named after the enum value, such as
        /// "Network.png", under the NoAccess image type folder. Every other value yields null.
        /// </summary>
        public GraphicProperties? GetEmptyGraphicInfo(FallbackImageTypes fallbackImageType)
        {
            switch (fallbackImageType)
            {
                case FallbackImageTypes.Network:
                case FallbackImageTypes.NoAccess:
                    return new GraphicProperties
                    {
                        Path = $"{fallbackImageType}.png",
                        ImageType = ImageTypes.NoAccess,
                        ScaleFactor = 1
                    };
                default:
                    return null;
            }
        }
        /// <summary>
        /// The path is resolved before the null check because GetGraphicFullPath already handles
        /// null properties. The filtered image is returned in memory and not written to disk,
        /// unlike GetFilteredGraphicFullPath.
        /// </summary>
        public object? GetFilteredGraphic(GraphicProperties properties)
        {
            var path = GetGraphicFullPath(properties);

            if (string.IsNullOrEmpty(properties?.Path))
            {
                return null;
            }

            return NetworkColorFilterHelper.ApplyNetworkColorFilter(path);
        }

        /// <summary>
        /// Caches a filtered copy at NetworkImagesDirectory\&lt;ImageType&gt;\&lt;Path&gt;. Once
        /// that file exists it is returned as is, so a changed original is not filtered again. A
        /// null or empty Path returns the unfiltered result unchanged.
        /// </summary>
        public virtual string? GetFilteredGraphicFullPath(GraphicProperties properties)
        {
            var originalGraphicPath = GetGraphicFullPath(properties);

            if (string.IsNullOrEmpty(properties?.Path))
                return originalGraphicPath;

            // the images directory is stored in the configuration in relative form to the environment variable stored in shared content setting
            if (NetworkImagesDirectory == null)
            {
                return null;
            }

            // the file name does never contain the scaling factor - check for existing filtered image file with the given path

            var graphicFilePath = Path.Combine(Path.Combine(NetworkImagesDirectory, properties.ImageType.ToString()!), properties.Path);

            // The existence check, directory creation and write all happen under one lock, so
            // concurrent requests for the same path produce one file.
            lock (FilteredGraphicLock)
            {
                // (521) return image path if we already have filtered the file

                if (System.IO.File.Exists(graphicFilePath))
                {
                    return graphicFilePath;
                }

                var directoryName = new FileInfo(graphicFilePath).Directory?.FullName;

                if (string.IsNullOrEmpty(directoryName))
                {
                    return null;
                }

                // create missing directories
                if (!Directory.Exists(directoryName))
                {
                    Directory.CreateDirectory(directoryName);
                }

                // (521) we always save file as .png on network
                var filteredImage = NetworkColorFilterHelper.ApplyNetworkColorFilter(originalGraphicPath);

                // FileMode.Create overwrites anything at the target, so the PNG encoding is used
                // even when Path carries another extension.
                using (var fileStream = new FileStream(graphicFilePath, FileMode.Create))
                {
                    var encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(filteredImage));
                    encoder.Save(fileStream);
                }

                return graphicFilePath;
            }

        }

        /// <summary>
        /// Takes only the first result of the data source extension and returns its third tuple
        /// item, or null when there is none.
        /// </summary>
        public object? GetGraphic(string id, ImageTypes imageType)
        {
            var result = _dataSourceExtension.GetGraphics(id, imageType).FirstOrDefault();

            return result?.Item3;
        }

        public IEnumerable<string> GetGraphicAreaAssignments(string areaName)
        {
            // ToList runs the query immediately instead of handing back a deferred sequence.
            return _databaseService.GetGraphicAreaAssignments(areaName).ToList();
        }

        public IEnumerable<GraphicAreaProperty> GetGraphicAreaProperties(string templateId)
        {
            // An empty id short-circuits to an empty list without querying the database.
            if (string.IsNullOrEmpty(templateId))
            {
                return new List<GraphicAreaProperty>();
            }

            var properties = _databaseService.GetGraphicAreaProperties(templateId);

            return FilterGraphicAreaPropertiesInheritances(properties).ToList();
        }

        public IEnumerable<string> GetGraphicAreaNames(AreaTypes areaType)
        {
            // Area types are stored by their enum name, as GetGraphicAreaType parses them.
            return _databaseService.GetGraphicAreaNames(areaType.ToString()).ToList();
        }

        public AreaTypes? GetGraphicAreaType(string areaName)
        {
            if (string.IsNullOrEmpty(areaName))
            {
                return null;
            }

            var areaType = _databaseService.GetGraphicAreaType(areaName);

            if (string.IsNullOrEmpty(areaType))
            {
                return null;
            }

            // Enum.Parse is case-sensitive and throws ArgumentException when the stored text is
            // not an AreaTypes name.
            return (AreaTypes)Enum.Parse(typeof(AreaTypes), areaType);
        }

        /// <summary>
        /// Get the full path to the graphic image including the file name.
        /// </summary>
        /// <param name="properties">Graphic properties containing the relative path of the image.</param>
        /// <returns>The full image path.</returns>
        public virtual string? GetGraphicFullPath(GraphicProperties properties)
        {
            if (string.IsNullOrEmpty(properties?.Path))
            {
                return properties?.Path;
            }

            try
            {
                var imageType = properties.ImageType.ToString()!;

                // The backslash separator is hard-coded here instead of using Path.Combine.
                var relativeFilePath = imageType + "\\" + properties.Path;

                // apply editions replacements for GraphicSet relative paths
                var relativeFilePathAfterEditions = Path.Combine(_configuration.GraphicsPath, relativeFilePath);
                relativeFilePathAfterEditions = _editionsService.GetReplacedGraphicPath(relativeFilePathAfterEditions);

                // look for idpath without imagetypes and scaling factor in shared content path
                var graphicFilePath = _imageResourceService.GetGraphicFullPath(relativeFilePathAfterEditions);

                // we expect the idpath to be a ZIP relative path e.g. "Graphics/KnxIp"
                // we expand the relative idpath to the local absolute ZIP path e.g. "deploy\shared\Content\Graphics\KnxIp.zip"
                // extract the png file from the ZIP archive if necessary

                if (!System.IO.File.Exists(graphicFilePath))
                {
                    graphicFilePath = GetExtractedGraphicFullPath(properties);
                }

                return graphicFilePath;
            }
            catch (Exception exception)
            {
                GLog.Warning(this, new Exception("Could not load image. See inner exception.", exception));
                return string.Empty;
            }
        }

        /// <summary>
        /// Start-page media take precedence over database entries with the same id.
        /// </summary>
        public GraphicProperties? GetGraphicProperties(string sourceId, ImageTypes imageType)
        {
            if (String.IsNullOrEmpty(sourceId))
            {
                return null;
            }

            if (_externalMediaCache.ContainsKey(sourceId))
            {
                return GetGraphicPropertiesForExternalMedia(sourceId, imageType);
            }

            return _databaseService.GetGraphicProperties(sourceId, imageType);
        }

        /// <summary>
        /// (AH-5762) Represents a media (e.g. picture, thumbnail, video, ...).
        /// </summary>
        [DebuggerDisplay("ImageType={ImageType}, Path={Path}")]
        private class MediaProperty
        {
            public MediaProperty(ImageTypes imageType, string path)
            {
                ImageType = imageType;
                Path = path;
            }

            public ImageTypes ImageType { get; }
            public string Path { get; }
        }
    }

    #region helper classes
    /// <summary>
    /// IGrouping over a caller-supplied list. The list is stored by reference, so later changes to
    /// it show up when the group is enumerated.
    /// </summary>
    internal class Grouping<TKey, TElement> : IGrouping<TKey, TElement>
        {
        private readonly List<TElement> _elements;

        public Grouping(TKey key, List<TElement> elements)
            {
            Key = key;
            _elements = elements;
            }

        public TKey Key { get; }

        public IEnumerator<TElement> GetEnumerator()
            {
            return _elements.GetEnumerator();
            }

        /// <summary>
        /// The non-generic enumerator delegates to the typed one, so both walk the same list.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
            return GetEnumerator();
            }
        }
    #endregion
}
