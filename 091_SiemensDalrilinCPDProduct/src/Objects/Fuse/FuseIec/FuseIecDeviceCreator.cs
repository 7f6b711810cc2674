/*
 * Creates and edits fuse devices and their articles in the project graph, and gathers catalog
 * details for the article overview. CreateFuse adds the device inside one plugin command and at
 * once attaches an error status saying the fuse is not configured yet. A device's fuse is the
 * first article flagged with the main-module property. CreateFuseArticle replaces that article and
 * RemoveFuseArticle deletes it, both writing through the graph passed in. The overview reads the
 * fuse and the first article of the fuse holder accessory container.
 */
using System.IO;
using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Product.Common;
using System.Windows.Media.Imaging;
using ArticleImage = Siemens.Dalrilin.CPD.Product.Common.ArticleImage;

namespace Siemens.Dalrilin.CPD.Product.Objects.Fuse.FuseIec;

/// <summary>
/// A device creator that creates a Fuse IEC device.
/// </summary>
public class FuseIecDeviceCreator : IFuseIecDeviceCreator
{
    protected readonly INameService m_NameService;
    private readonly IStatusCalculationService m_StatusCalculationService;
    private readonly IPluginCommandFactory m_PluginCommandFactory;

    public FuseIecDeviceCreator(
        INameService nameService,
        IStatusCalculationService statusCalculationService,
        IPluginCommandFactory pluginCommandFactory)
    {
        m_NameService = nameService;
        m_StatusCalculationService = statusCalculationService;
        m_PluginCommandFactory = pluginCommandFactory;
    }

    /// <inheritdoc/>
    public virtual IDevice CreateFuse(IReadOnlyGroup group)
    {
        // This variable is captured and assigned inside the command callback. It stays null if the
        // callback has not run by the time the method returns.
        IDevice? fuseDevice = null;

        m_PluginCommandFactory.Execute(
            graph =>
            {
                IGroup writer = graph.GetWriter(group);
                fuseDevice = writer.CreateDevice(CpdDeviceTypes.FuseIec, m_NameService.CreateName(writer, "NHFuseSystemsSentron"));

                // Every new fuse starts with an error status stored under the fuse-holder status
                // id. Its navigation callback leads back to this device through the captured
                // variable.
                var devicewarning = new DeviceStatusResult("MainSwitchNotValidWarningTitle", "FuseNotConfigured", CalculationResultType.Error)
                {
                    NavigationCallback = (navigationService) =>
                    {
                        navigationService.Navigate(fuseDevice);
                    }
                };

                m_StatusCalculationService.UpdateResult(fuseDevice, Constants.FuseHolderNotFittingFuseStatusGuid, devicewarning);
            }, "FuseCreated");

        return fuseDevice;
    }

    /// <summary>
    /// Returns null and changes nothing when graph is null. Otherwise any existing main article is
    /// removed first, and the new article then gets the main flag and the given count.
    /// </summary>
    public IReadOnlyArticle? CreateFuseArticle(IGraph? graph, IReadOnlyDevice fuseDevice, string fuseMlfb, int count)
    {
        if (graph == null)
        {
            return null;
        }

        IDevice fuseWriter = graph.GetWriter(fuseDevice);

        if (GetFuseArticle(fuseDevice) is { } fuseArticle)
        {
            fuseWriter.Remove(fuseArticle);
        }

        IArticle newFuse = fuseWriter.CreateArticle(fuseMlfb);
        newFuse.SetProperty(Constants.ArticleMainModuleKey, bool.TrueString);
        newFuse.Count = count;

        return newFuse;
    }

    /// <summary>
    /// Returns true only when both arguments are non-null and a main article was found and removed.
    /// In every other case nothing changes.
    /// </summary>
    public bool RemoveFuseArticle(IGraph? graph, IReadOnlyDevice? fuseDevice)
    {
        if (graph != null && fuseDevice != null)
        {
            IDevice fuseWriter = graph.GetWriter(fuseDevice);

            if (GetFuseArticle(fuseDevice) is { } fuseArticle)
            {
                fuseWriter.Remove(fuseArticle);
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Throws through the validator when the catalog service is missing, but returns null when the
    /// device is missing. Catalog lookups run only for articles that exist. A device without a fuse
    /// still gets a one-element Fuse array whose entry has all fields null, and the holder is
    /// treated the same way.
    /// </summary>
    public async Task<FuseArticleOverviewPropertiesDto?> GetFuseArticleOverviewDetailsAsync(IReadOnlyDevice fuseDevice, ICatalogInfoService catalogInfoService)
    {
        ArgumentValidator.AssertNotNull(catalogInfoService, nameof(catalogInfoService));

        if (fuseDevice == null)
        {
            return null;
        }

        IReadOnlyArticle? fuseArticle = GetFuseArticle(fuseDevice);
        string? fuseName = null;
        string? fuseDescription = null;
        string? fuseImageUrl = null;

        if (fuseArticle != null)
        {
            CatalogItemInformation fuseArticleDetails = await catalogInfoService.Create(fuseArticle.Mlfb, true);
            fuseName = fuseArticleDetails.Text;
            fuseDescription = fuseArticleDetails.Description;
            fuseImageUrl = fuseArticleDetails.ImageUrl;
        }

        // The holder is the first article of the accessory container. A missing container or an
        // empty list leaves it null.
        IReadOnlyArticleContainer? fuseHolderArticleContainer = fuseDevice.GetArticleContainer(Constants.FuseHolderAccessoryContainerKey);
        IReadOnlyArticle? fuseHolderArticle = fuseHolderArticleContainer?.GetArticles()?.FirstOrDefault();

        string? fuseHolderName = null;
        string? fuseHolderDescription = null;
        string? fuseHolderImageUrl = null;

        if (fuseHolderArticle != null)
        {
            CatalogItemInformation fuseHolderDetails = await catalogInfoService.Create(fuseHolderArticle.Mlfb, true);
            fuseHolderName = fuseHolderDetails.Text;
            fuseHolderDescription = fuseHolderDetails.Description;
            fuseHolderImageUrl = fuseHolderDetails.ImageUrl;
        }

        return new FuseArticleOverviewPropertiesDto
        {
            Fuse = new[]
            {
                new FuseArticleDetailsDto
                {
                    Article = fuseArticle,
                    ArticleName = fuseName,
                    ArticleDescription = fuseDescription,
                    ArticleImageUrl = fuseImageUrl
                }
            },
            FuseHolder = new[]
            {
                new FuseArticleDetailsDto
                {
                    Article = fuseHolderArticle,
                    ArticleName = fuseHolderName,
                    ArticleDescription = fuseHolderDescription,
                    ArticleImageUrl = fuseHolderImageUrl
                }
            }
        };
    }

    /// <summary>
    /// The main-module property marks the fuse among the device's articles, and only the first
    /// match is returned.
    /// </summary>
    private static IReadOnlyArticle? GetFuseArticle(IReadOnlyDevice fuseDevice)
    {
        return fuseDevice.GetArticles().FirstOrDefault(a => a.GetProperty(Constants.ArticleMainModuleKey).IsTrueString());
    }

    /// <summary>
    /// Returns an empty string unless the image source is a BitmapImage whose local file exists. In
    /// that case it returns the file's bytes as Base64.
    /// </summary>
    private static string GetBase64Image(ArticleImage? articleImage)
    {
        string base64Image = string.Empty;

        if (articleImage?.Source is BitmapImage bitmapImage)
        {
            if (File.Exists(bitmapImage.UriSource?.LocalPath))
            {
                base64Image = Convert.ToBase64String(File.ReadAllBytes(bitmapImage.UriSource.LocalPath));
            }
        }

        return base64Image;
    }
}
