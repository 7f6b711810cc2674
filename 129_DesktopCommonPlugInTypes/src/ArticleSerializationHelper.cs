using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
// using Serialization.CfgEx.LineSideDevices; -- no part declares this namespace and no type from it is used here
using Shared.Base.GuidPool;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
// using Shared.Common.DomainModel.Commons.Validators; -- no part declares this namespace and no type from it is used here
using Shared.Common.Infrastructure.Commons.Persistence;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.SerializationHelper;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace Desktop.Common.PlugIn.Types;

/// <summary>
///     This class may be used for serialization when using the <see cref="IBaseWritableProject" /> principle.
/// </summary>
public static class ArticleSerializationHelper
{
    /// <summary>
    ///     Restore <see cref="ArticleType" /> based on <see cref="PropertyDefinitions.IsPrimaryArticle" /> and <see cref="IReadOnlyArticle" />.
    /// </summary>
    /// <param name="article"></param>
    /// <returns></returns>
    public static ArticleType GetArticleType(this IReadOnlyPropertyContainer article)
    {
        string str = SerializationHelperCommons.RestoreString(article, "isPrimaryArticle");

        // Only the exact string "1" marks a primary article; a missing or any other value,
        // including "true", reads as secondary. StoreOneArticleInArticleContainer writes this same
        // "1".
        if ("1" == str)
        {
            return ArticleType.PrimaryProduct;
        }

        return ArticleType.AdditionalProduct;
    }

    /// <summary>
    /// Restores all <see cref="IReadOnlyArticle" /> in the <see cref="IReadOnlyDevice" /> class and in all of its containers.
    /// </summary>
    public static IReadOnlyList<ArticleWithQuantity> RestoreArticles(this IReadOnlyDevice device)
        => RestoreArticles(device, new List<string>());

    /// <summary>
    /// Restores the articles stored in <see cref="IReadOnlyDevice" /> and connects them with the main article.
    /// Primary articles stores in the device shall be connected with all secondary articles stored in the Container with type containerType.
    /// </summary>
    public static IReadOnlyList<ArticleWithQuantity> RestoreArticles(this IReadOnlyDevice? device, string containerType)
    {
        // A null device returns an empty list rather than throwing.
        List<ArticleWithQuantity> result = [];

        if (null != device)
        {
            // Device-level articles come first, followed by those of each matching container in
            // container order.
            result = ConstructArticle(device.GetArticles()).ToList();

            // store all secondary articles present in the passed container type
            foreach (IReadOnlyArticleContainer container in device.GetContainers())
            {
                if (container.ContainerType == containerType)
                {
                    // add the articles present in the given container
                    result.AddRange(RestoreArticlesInArticleContainer(container));
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Restores the non-DQ articles stored in <see cref="IReadOnlyDevice" /> and connects them with the main article.
    /// Primary articles stores in the device shall be connected with all non-DQ articles stored in the Container with type containerType.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="containerType">The container type.</param>
    /// <returns>A list of ArticleWithQuantity.</returns>
    public static IReadOnlyList<ArticleWithQuantity> RestoreNonDqArticles(IReadOnlyDevice? device, string containerType)
    {
        List<ArticleWithQuantity> result = [];

        if (null == device)
        {
            return result;
        }

        result = ConstructArticle(DqArticleHelper.GetNonDqArticles(device)).ToList();

        // store all non-DQ articles present in the passed container type
        foreach (IReadOnlyArticleContainer container in device.GetContainers())
        {
            if (container.ContainerType == containerType)
            {
                // add only the non-DQ articles present in the given container
                result.AddRange(RestoreNonDqArticlesInArticleContainer(container));
            }
        }

        return result;
    }

    /// <summary>
    /// Restores the articles stored in <see cref="IReadOnlyDevice" /> and connects them with the main article.
    /// Primary articles stores in the device shall be connected with all secondary articles stored in the passed <see cref="IReadOnlyArticleContainer" />.
    /// </summary>
    public static IReadOnlyList<ArticleWithQuantity> RestoreArticles(IReadOnlyDevice? device, ICollection<string> excludedContainerTypes)
    {
        // Checked before the device null test, so a null exclusion list throws even when the
        // device is null.
        ArgumentNullException.ThrowIfNull(excludedContainerTypes);

        List<ArticleWithQuantity> result = [];

        if (null != device)
        {
            result = ConstructArticle(device.GetArticles()).ToList();

            // store all secondary articles present ever container type, that is not represented in excludedContainerTypes collection
            foreach (IReadOnlyArticleContainer container in device.GetContainers())
            {
                // An empty exclusion list includes every container, which is what the
                // single-argument overload relies on.
                if (!excludedContainerTypes.Contains(container.ContainerType))
                {
                    result.AddRange(RestoreArticlesInArticleContainer(container));
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Restore structured articles present in a certain container of the device
    /// </summary>
    /// <param name="articleContainer"></param>
    /// <returns></returns>
    public static IEnumerable<ArticleWithQuantity> RestoreArticlesInArticleContainer(this IReadOnlyArticleContainer? articleContainer)
    {
        // A null container yields an empty sequence.
        IReadOnlyList<ArticleWithQuantity> listOfArticles = Array.Empty<ArticleWithQuantity>();
        if (null != articleContainer)
        {
            listOfArticles = ConstructArticle(articleContainer.GetArticles());
        }
        return listOfArticles;
    }

    /// <summary>
    /// Restore only non-DQ articles present in a certain container of the device
    /// </summary>
    /// <param name="articleContainer"></param>
    /// <returns></returns>
    public static IEnumerable<ArticleWithQuantity> RestoreNonDqArticlesInArticleContainer(IReadOnlyArticleContainer? articleContainer)
    {
        IReadOnlyList<ArticleWithQuantity> listOfArticles = Array.Empty<ArticleWithQuantity>();
        if (null == articleContainer)
        {
            return listOfArticles;
        }

        listOfArticles = ConstructArticle(DqArticleHelper.GetNonDqArticles(articleContainer));
        return listOfArticles;
    }

    /// <summary>
    /// Constructs an article.
    /// </summary>
    /// <param name="allArticles">All articles.</param>
    /// <returns>The article information.</returns>
    public static IReadOnlyList<ArticleWithQuantity> ConstructArticle(IEnumerable<IReadOnlyArticle> allArticles)
    {
        ArgumentNullException.ThrowIfNull(allArticles);
        var structuredArticles = new List<ArticleWithQuantity>();

        foreach (IReadOnlyArticle articleObj in allArticles)
        {
            ArticleWithQuantity? oneArticle = ConstructOneArticle(articleObj);

            if (oneArticle != null)
            {
                // articles of this type present already in the list
                if (structuredArticles.Any(m => m.OrderNumberWithSeparators == oneArticle.OrderNumberWithSeparators && m.Type == oneArticle.Type))
                {
                    ArticleWithQuantity tempArticle = structuredArticles.First(m => m.OrderNumberWithSeparators == oneArticle.OrderNumberWithSeparators && m.Type == oneArticle.Type);

                    // we assume, only one article with a given orderNumber exists
                    structuredArticles.Remove(tempArticle);
                    int quantity = tempArticle.Quantity + 1;
                    // Quantity grows by one per stored article, because each stored article is one
                    // unit. Example: three stored copies of one secondary number give a single
                    // entry with quantity 3.
                    structuredArticles.Add(new ArticleWithQuantity(tempArticle.OrderNumberWithSeparators, tempArticle.Type, quantity, tempArticle.ManufacturerName));
                }
                else
                {
                    structuredArticles.Add(oneArticle);
                }
            }
        }

        return structuredArticles;
    }

    /// <summary>
    /// Constructs an article.
    /// </summary>
    /// <param name="article">The article.</param>
    /// <returns>The article information.</returns>
    public static ArticleWithQuantity? ConstructOneArticle(this IReadOnlyArticle article)
    {
        // Only items whose "Type" property is "Article" are counted; anything else yields null and
        // is skipped by ConstructArticle.
        if ("Article" == SerializationHelperCommons.RestoreString(article, "Type"))
        {
            ArticleType articleType = ArticleSerializationHelper.GetArticleType(article);
            string manufacturerName = SerializationHelperCommons.RestoreString(article, "ManufacturerName");
            return new ArticleWithQuantity(ExtendOrderNumber(article), articleType, 1, manufacturerName);
        }

        return null;
    }

    /// <summary>
    /// Creates a 24-Volt port article.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="orderNumber">The order number.</param>
    /// <param name="creationTime">The creation time.</param>
    /// <returns>IArticle.</returns>
    public static IArticle Create24VPortArticle(this IArticleContainer container, string orderNumber, DateTime creationTime)
    {
        ArgumentNullException.ThrowIfNull(container);
        IArticle article = container.CreateForeignArticle(orderNumber);
        article.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);
        // The creation time is stored on the article under "CreationTime".
        SerializationHelperCommons.StoreDateTime(article, "CreationTime", creationTime);
        return article;
    }

    private static string ExtendOrderNumber(IReadOnlyArticle article)
    {
        var orderNumber = article.Mlfb;

        // The space separates the base order number from the appended options; it is added only
        // when at least one extension text exists, so plain numbers stay unchanged.
        if (article.ExtensionTexts?.Any() == true)
        {
            orderNumber += " ";
            foreach (var extensionText in article.ExtensionTexts)
            {
                orderNumber = ArticleYOptionHelper.AppendYOption(orderNumber, extensionText.Key, extensionText.Value);
            }
        }

        return orderNumber;
    }

    /// <summary>
    /// Gets the connected networks for the primary article.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <returns>the collection of IReadOnlyNetwork.</returns>
    /// <exception cref="System.ArgumentNullException">device</exception>
    public static IReadOnlyList<IReadOnlyNetwork>? GetConnectedNetworksOfPrimaryArticle(IReadOnlyDevice device)
    {
        if (device == null)
        {
            throw new ArgumentNullException(nameof(device));
        }

        // Get articles in the device and check if there is a primary article
        var articles = device.GetArticles().Where(m => "Article" == m.GetProperty("Type")).ToList();
        if (articles.Count != 0)
        {
            IReadOnlyArticle? primaryArticle = null;

            // Iterate over all Articles and find the primary article. For each article, check if this is the primary one and then return the connected networks.
            foreach (IReadOnlyArticle article in articles)
            {
                if (ArticleType.PrimaryProduct == GetArticleType(article))
                {
                    primaryArticle = article;
                    // The first primary article found wins; later primary articles are ignored.
                    break;
                }
            }

            if (primaryArticle != null)
            {
                // When the device itself has a primary article, its result is returned even if
                // empty or null, and containers are not searched.
                return primaryArticle.GetConnectedNetworks(true)?.ToList();
            }
        }

        // Get containers in the device and check if there is any primary article, which is atleast in one of the connected network. If no primary article is found, return null.
        var containers = device.GetContainers().ToList();
        if (containers.Count != 0)
        {
            // Iterate over all containers and find the connected network of primary article.
            // If no connected network is found in that container, continue to next container and return null if none are found.
            // Return back if connected network is found.
            foreach (var reader in containers)
            {
                // Calls the container overload; the first container with at least one connected
                // network wins, and empty lists do not stop the search.
                var attachedNetWorks = GetConnectedNetworksOfPrimaryArticle(reader);
                if (attachedNetWorks is { Count: > 0 })
                {
                    return attachedNetWorks;
                }
            }
        }

        return null;
    }

    /// <summary>
    ///     Store articles in the article container. The container is determined by the passed name.
    /// </summary>
    /// <param name="writableDevice">The writable device.</param>
    /// <param name="containerName">Name of the container.</param>
    /// <param name="articlesForProducts">The articles for the selected products.</param>
    /// <param name="create24VNetworkInterface">Determines if a creation of a 24V Network interface is required.</param>
    /// <param name="connectedNetworks">The connected networks if any.</param>
    /// <param name="articleContainerModifier">Can be used to modify the article container e.g. the UI list properties.</param>
    /// <exception cref="System.ArgumentNullException">articlesForProducts.</exception>
    public static void StoreArticlesInArticleContainer(IDevice writableDevice,
        string containerName,
        IEnumerable<ArticleWithQuantity> articlesForProducts,
        bool create24VNetworkInterface = false,
        IReadOnlyList<IReadOnlyNetwork>? connectedNetworks = null,
        Action<IArticleContainer>? articleContainerModifier = null)
    {
        if (writableDevice == null)
        {
            throw new ArgumentNullException(nameof(writableDevice));
        }

        foreach (IArticleContainer container in writableDevice.GetContainers())
        {
            // Works as long as cable container is the only container with main article. This function takes the parameter which allows the user to select container
            if (container.ContainerType == containerName)
            {
                StoreArticlesInArticleContainer(container, articlesForProducts, create24VNetworkInterface, connectedNetworks, articleContainerModifier);
            }
        }
    }

    /// <summary>
    /// Gets the connected networks for the primary article.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <returns>the collection of IReadOnlyNetwork.</returns>
    /// <exception cref="System.ArgumentNullException">
    /// device or containerName or containerName is null or empty.
    /// </exception>
    public static IReadOnlyList<IReadOnlyNetwork>? GetConnectedNetworksOfPrimaryArticle(IReadOnlyArticleContainer container)
    {
        if (container == null)
        {
            throw new ArgumentNullException(nameof(container));
        }

        // Get articles in the device and check if there is a primary article
        var articles = container.GetArticles().Where(m => "Article" == m.GetProperty("Type")).ToList();
        if (articles.Count != 0)
        {
            IReadOnlyArticle? primaryArticle = null;

            // Iterate over all Articles and find the primary article. For each article, check if this is the primary one and then return the connected networks.
            foreach (IReadOnlyArticle article in articles)
            {
                if (ArticleType.PrimaryProduct == GetArticleType(article))
                {
                    primaryArticle = article;
                    break;
                }
            }

            // Returns null when no primary article exists among the container's articles.
            return primaryArticle?.GetConnectedNetworks(true)?.ToList();
        }

        return null;
    }

    /// <summary>
    /// Stores the one article in article container.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="articleWithQuantity">The new article.</param>
    /// <param name="create24VNetworkInterface">Determines if a creation of a 24V Network interface is required.</param>
    /// <param name="connectedNetworks">The connected networks if any.</param>
    /// <param name="articleContainerModifier">Can be used to modify the article container e.g. the UI list properties.</param>
    public static IArticle? StoreOneArticleInArticleContainer(
        this IArticleContainer container,
        ArticleWithQuantity articleWithQuantity,
        bool create24VNetworkInterface = false,
        IReadOnlyList<IReadOnlyNetwork>? connectedNetworks = null,
        Action<IArticleContainer>? articleContainerModifier = null)
    {
        if (container == null)
        {
            throw new ArgumentNullException(nameof(container));
        }

        // The modifier runs once per stored unit, so a quantity of 3 invokes it three times on the
        // same container.
        if (articleContainerModifier != null)
        {
            articleContainerModifier(container);
        }

        IArticle? article;
        if (articleWithQuantity.IsSiemensStyle)
        {
            // The return value of TryParseYOption is ignored, so the mlfb and extension texts are
            // used as the parser leaves them even when parsing fails.
            ArticleYOptionHelper.TryParseYOption(articleWithQuantity.OrderNumberWithSeparators, out var extensionTexts, out var mlfb);
            article = container.CreateArticle(mlfb);
            article.ExtensionTexts = extensionTexts;
        }
        else
        {
            article = container.CreateArticle(articleWithQuantity.OrderNumber);
        }
        if (!string.IsNullOrEmpty(articleWithQuantity.ManufacturerName))
        {
            SerializationHelperCommons.StoreString(article, "ManufacturerName", articleWithQuantity.ManufacturerName);
        }

        // Second step is to set the Primary flag to the primary article
        if (ArticleType.PrimaryProduct == articleWithQuantity.Type)
        {
            SerializationHelperCommons.StoreString(article, "isPrimaryArticle", "1");

            // create a the network interface for primary article in a normal way
            if (create24VNetworkInterface)
            {
                article.CreateNetworkInterface(NetworkInterfaceDefinitions.Dc24Volt);

                // Only if networks are connected, connect the networks with primary network
                if (connectedNetworks != null)
                {
                    // Only DC 24 V networks are connected; networks of other types in the list are
                    // ignored.
                    foreach (var network in connectedNetworks.Where(x => x.Type == NetworkType.Dc24Volt).ToList())
                    {
                        // An article takes no composite connection (INetwork.Connect): it joins the network by reference.
                        article.ConnectTo(network, ConnectionType.Shared);
                    }
                }
            }
        }

        return article;
    }

    /// <summary>
    ///     Store articles in the article container.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="articlesForProducts">The articles for the selected products.</param>
    /// <param name="create24VNetworkInterface">Determines if a creation of a 24V Network interface is required.</param>
    /// <param name="connectedNetworks">The connected networks if any.</param>
    /// <param name="articleContainerModifier">Can be used to modify the article container e.g. the UI list properties.</param>
    /// <exception cref="System.ArgumentNullException">articlesForProducts.</exception>
    public static void StoreArticlesInArticleContainer(
        this IArticleContainer container,
        IEnumerable<ArticleWithQuantity> articlesForProducts,
        bool create24VNetworkInterface = false,
        IReadOnlyList<IReadOnlyNetwork>? connectedNetworks = null,
        Action<IArticleContainer>? articleContainerModifier = null)
    {
        if (articlesForProducts == null)
        {
            throw new ArgumentNullException(nameof(articlesForProducts));
        }

        // Use same creation flow of cable-container to create articles in given article container.
        // We first create a secondary article, and we use that secondary article as primary article when primary article is present.
        foreach (ArticleWithQuantity articleWithQuantity in articlesForProducts)
        {
            // One article object is created per unit, so quantity 0 or below stores nothing for
            // that entry.
            for (var i = 0; i < articleWithQuantity.Quantity; i++)
            {
                StoreOneArticleInArticleContainer(container, articleWithQuantity, create24VNetworkInterface, connectedNetworks, articleContainerModifier);
            }
        }
    }

    /// <summary>
    ///     Deletes the articles in given device and by default in all the article container.
    /// </summary>
    /// <param name="writableDevice">The writable device.</param>
    /// <param name="articleContainerModifier">Can be used to modify the article container e.g. the UI list properties.</param>
    /// <exception cref="System.ArgumentNullException">writableDevice.</exception>
    public static void DeleteArticles(IDevice writableDevice, Action<IArticleContainer>? articleContainerModifier = null)
        => DeleteArticles(writableDevice, new List<string>(), articleContainerModifier);

    /// <summary>
    ///     Deletes the articles in given device and in all containers NOT represented by containerTypes.
    /// </summary>
    /// <param name="writableDevice">The writable device.</param>
    /// <param name="excludedContainerTypes">Collection of container types to be excluded.</param>
    /// <param name="articleContainerModifier">Can be used to modify the article container e.g. the UI list properties.</param>
    /// <exception cref="System.ArgumentNullException">writableDevice or container types collection is null.</exception>
    public static void DeleteArticles(IDevice writableDevice, ICollection<string> excludedContainerTypes, Action<IArticleContainer>? articleContainerModifier = null)
    {
        ArgumentNullException.ThrowIfNull(writableDevice);

        // Only items typed "Article" are removed from the device itself; other items stay.
        writableDevice.Remove(writableDevice.GetArticles().Where(m => "Article" == m.GetProperty("Type")).ToArray());

        // Delete articles in all the containers as long as container modifier is supplied and unconditionally otherwise.
        foreach (IArticleContainer container in writableDevice.GetContainers())
        {
            // A null exclusion list is tolerated here and means no container is excluded.
            if (excludedContainerTypes?.Contains(container.ContainerType) != true)
            {
                // The modifier runs on each container before its articles are removed.
                DeleteArticles(container, articleContainerModifier);
            }
        }
    }

    /// <summary>
    ///     Deletes the articles in the given writable container.
    /// </summary>
    /// <param name="writableContainer">The writable container.</param>
    /// <param name="articleContainerModifier">Can be used to modify the article container e.g. the UI list properties.</param>
    /// <exception cref="System.ArgumentNullException">writableContainer.</exception>
    public static void DeleteArticles(IArticleContainer writableContainer, Action<IArticleContainer>? articleContainerModifier = null)
    {
        if (writableContainer == null)
        {
            throw new ArgumentNullException(nameof(writableContainer));
        }

        if (articleContainerModifier != null)
        {
            articleContainerModifier(writableContainer);
        }

        writableContainer.Remove(writableContainer.GetArticles().Where(m => "Article" == m.GetProperty("Type")).ToArray());
    }

    /// <summary>
    ///     Deletes articles in given device in the container identified by container name.
    /// </summary>
    /// <param name="writableDevice">The writable device.</param>
    /// <param name="containerName">Name of the container.</param>
    /// <exception cref="System.ArgumentNullException">writableDevice or containerName is null or empty.</exception>
    /// <exception cref="System.ArgumentException">No container found for given name.</exception>
    public static void DeleteArticlesInContainer(IDevice writableDevice, string containerName)
    {
        if (writableDevice == null)
        {
            throw new ArgumentNullException(nameof(writableDevice));
        }

        // An empty name is rejected with ArgumentNullException as well, not ArgumentException.
        if (string.IsNullOrEmpty(containerName))
        {
            throw new ArgumentNullException(nameof(containerName));
        }

        // Only the first container with this type is cleared; further containers of the same type
        // are left untouched.
        var container = writableDevice.GetContainers().FirstOrDefault(x => x.ContainerType == containerName);
        if (container == null)
        {
            throw new ArgumentException("No container found for given name.", nameof(containerName));
        }

        DeleteArticles(container);
    }

    /// <summary>
    ///     Deletes non-DQ articles in given device in the container identified by container name.
    /// </summary>
    /// <param name="writableDevice">The writable device.</param>
    /// <param name="containerName">Name of the container.</param>
    /// <exception cref="System.ArgumentNullException">writableDevice or containerName is null or empty.</exception>
    /// <exception cref="System.ArgumentException">No container found for given name.</exception>
    public static void DeleteNonDqArticlesInContainer(IDevice writableDevice, string containerName)
    {
        ArgumentNullException.ThrowIfNull(writableDevice);

        // Unlike DeleteArticlesInContainer, an empty name is not rejected here; it only fails
        // later if no container has that type.
        ArgumentNullException.ThrowIfNull(containerName);

        var container = writableDevice.GetContainers().FirstOrDefault(x => x.ContainerType == containerName);
        if (container == null)
        {
            throw new ArgumentException("No container found for given name.", nameof(containerName));
        }

        DqArticleHelper.RemoveNonDqArticles(container);
    }

    /// <summary>
    ///     Deletes containers in a given device which have container types in the given list containerTypes.
    /// </summary>
    /// <param name="writableDevice">The writable device.</param>
    /// <param name="containerTypes">Collection of container types.</param>
    /// <exception cref="System.ArgumentNullException">writableDevice or container types collection is null.</exception>
    public static void DeleteArticleContainers(IDevice writableDevice, ICollection<string> containerTypes)
    {
        ArgumentNullException.ThrowIfNull(writableDevice);

        ArgumentNullException.ThrowIfNull(containerTypes);

        // Collected into an array before removal so the device's container list is not modified
        // while it is enumerated.
        var containersToRemove = writableDevice.GetContainers().Where(x => containerTypes.Contains(x.ContainerType)).ToArray();
        writableDevice.Remove(containersToRemove);
    }

    /// <summary>
    /// Checks if articles count has changed and if a device update is needed.
    /// </summary>
    /// <param name="device">The device.</param>
    /// <param name="articlesForProducts">The articles of the selected products.</param>
    /// <returns>True if update is needed, otherwise False.</returns>
    public static bool CheckIfUpdateNeeded4Articles(IReadOnlyDevice? device, IEnumerable<ArticleWithQuantity> articlesForProducts)
    {
        var update = false;

        // A missing device or missing new list is reported as "no update needed", not as a change.
        if (device == null)
        {
            return update;
        }

        if (articlesForProducts == null)
        {
            return update;
        }

        // Restores the device and all its containers, since the parameterless overload excludes no
        // container type.
        var articles = RestoreArticles(device);

        // OK, we have to distinguish the case where no articles shall be exists in device wrt.
        // the case where the calculation says there are too many elements.
        if (articles.Count() != articlesForProducts.Count())
        {
            update = true;
        }

        // If update = true we know that a calculation of new articles is needed. There is no need to compare the articles
        if (!update)
        {
            // So far so good, but now we have compare details
            // Each and every article that is result of calculation have to present in device
            foreach (var article in articlesForProducts)
            {
                // Equality here is the value equality of ArticleWithQuantity, so a different
                // quantity, type or manufacturer also counts as a mismatch.
                var articlesPresent = articles.Count(x => x == article);
                var articlesExpected = articlesForProducts.Count(x => x == article);

                if (articlesExpected != articlesPresent)
                {
                    update = true;
                    break;
                }
            }
        }

        return update;
    }

    /// <summary>
    ///     Checks if non-DQ articles in given container have changed or if the container itself is new and a device update is needed.
    /// </summary>
    /// <param name="device"></param>
    /// <param name="containerName"></param>
    /// <param name="articles2Check"></param>
    /// <returns></returns>
    public static bool CheckIfUpdateNeeded4NonDqArticlesInContainer(
        this IReadOnlyDevice? device,
        string containerName,
        IEnumerable<ArticleWithQuantity> articles2Check)
    {
        if (device == null)
        {
            return false;
        }

        // When no container of the given type exists, null is passed on and the result is false,
        // so a missing container does not trigger an update here.
        return CheckIfUpdateNeeded4NonDqArticlesInContainer(device.GetContainers().FirstOrDefault(x => x.ContainerType == containerName), articles2Check);
    }

    /// <summary>
    /// Checks if articles in given container have changed or if the container itself is new and a device update is needed.
    /// </summary>
    /// <param name="container">The container.</param>
    /// <param name="articles2Check">The articles to be compared.</param>
    /// <returns>True if update is needed, otherwise False.</returns>
    public static bool CheckIfUpdateNeeded4ArticlesInContainer(IReadOnlyArticleContainer? container, IEnumerable<ArticleWithQuantity> articles2Check)
    {
        // A missing container counts as unchanged.
        if (container == null)
        {
            return false;
        }

        return CheckIfUpdateNeeded4Articles(RestoreArticlesInArticleContainer(container), articles2Check);
    }

    /// <summary>
    ///     Checks if non-DQ articles in given container have changed or if the container itself is new and a device update is needed.
    /// </summary>
    /// <param name="container"></param>
    /// <param name="articles2Check"></param>
    /// <returns></returns>
    public static bool CheckIfUpdateNeeded4NonDqArticlesInContainer(IReadOnlyArticleContainer? container, IEnumerable<ArticleWithQuantity> articles2Check)
    {
        if (container == null)
        {
            return false;
        }

        return CheckIfUpdateNeeded4Articles(RestoreNonDqArticlesInArticleContainer(container), articles2Check);
    }

    /// <summary>
    /// Checks if articles in given container have changed or if the container itself is new and a device update is needed.
    /// </summary>
    private static bool CheckIfUpdateNeeded4Articles(IEnumerable<ArticleWithQuantity> oldArticles, IEnumerable<ArticleWithQuantity> newArticles)
    {
        var articles = oldArticles.ToList();
        var parameter = newArticles.ToList();

        // OK, we have to distinguish the case where no articles shall be exists in container wrt.
        // the case where the calculation says there are too many elements.
        if (articles.Count != parameter.Count)
        {
            return true;
        }

        // So far so good, but now we have compare details
        // Each and every article that is result of calculation have to present in container
        return parameter.Select(article => articles.Count(x => x == article))
            .Where((articlesPresent,index) => parameter.Count(x => x == parameter[index]) != articlesPresent).Any();
    }

    /// <summary>
    /// This method is a shortcut of the following operation.
    /// For each element in articlesForProducts create one element with quantity
    /// of secondary orderNumber and add this with quantity of 1. For the first element
    ///(same number of orderNumberWithQuantity in secondaryOrderNumbers) don't create a primary with 1.
    /// </summary>
    /// <param name="configuration">Configuration of IO System Module.</param>
    /// <returns>
    /// A list of articles with quantity.
    /// </returns>
    public static List<ArticleWithQuantity> GetAllArticlesFromConfigResults(IConfiguration configuration)
    {
        // Passes 1 as the device count so quantities stay as configured.
        return GetAllArticlesFromConfigResults(configuration, null, 1);
    }

    /// <summary>
    /// Fills the specified list of all articles.
    /// </summary>
    /// <param name="configuration">Configuration of IO System Module.</param>
    /// <param name="primaryManufacturerName">The manufacturer of main article.</param>
    /// <returns>
    /// A list of articles with quantity.
    /// </returns>
    public static List<ArticleWithQuantity> GetAllArticlesFromConfigResults(IConfiguration configuration, string? primaryManufacturerName)
    {
        return GetAllArticlesFromConfigResults(configuration, primaryManufacturerName, 1);
    }

    /// <summary>
    /// Fills the specified list of all articles.
    /// </summary>
    /// <param name="configuration">Configuration of IO System Module.</param>
    /// <param name="primaryManufacturerName">The manufacturer of main article.</param>
    /// <param name="countOfPrimaryArticles">The count of primary articles. To consider if you are searching for orders for 2 devices.</param>
    /// <returns></returns>
    public static List<ArticleWithQuantity> GetAllArticlesFromConfigResults(
        IConfiguration configuration,
        string? primaryManufacturerName,
        int countOfPrimaryArticles)
    {
        // For each element in articlesForProducts create one element with quantity of secondary orderNumber.
        // Remark: integrated articles are not to consider here (covered by ConfigurationConsequence only).
        return GetArticlesWithQuantities(configuration?.OrderNumbers, primaryManufacturerName)
            .Select(x => new ArticleWithQuantity(x.OrderNumber, x.Type, x.Quantity * countOfPrimaryArticles, x.ManufacturerName)).ToList();
    }

    /// <summary>
    /// Fills the specified list of articles with quantities.
    /// </summary>
    /// <param name="orderNumbers">The order numbers.</param>
    /// <returns>
    /// A list of articles with quantity.
    /// </returns>
    public static List<ArticleWithQuantity> GetArticlesWithQuantities(IOrderNumbers? orderNumbers)
    {
        return GetArticlesWithQuantities(orderNumbers, null);
    }

    /// <summary>
    /// Fills the specified list of articles with quantities.
    /// </summary>
    /// <param name="orderNumbers">The order numbers. This parameter may be null.</param>
    /// <param name="primaryManufacturerName">The manufacturer of main article.</param>
    /// <returns>
    /// A list of articles with quantity.
    /// </returns>
    public static List<ArticleWithQuantity> GetArticlesWithQuantities(IOrderNumbers? orderNumbers, string? primaryManufacturerName)
    {
        var result = new List<ArticleWithQuantity>();

        // We may not have to add the primary orderNumber here because the information may be not valid and when there is no mlfb
        // there are possible empty main devices.
        if (orderNumbers != null && orderNumbers.PrimaryOrderNumber != null)
        {
            result.Add(new ArticleWithQuantity(orderNumbers.PrimaryOrderNumber, ArticleType.PrimaryProduct, 1, primaryManufacturerName));
        }

        if (orderNumbers?.SecondaryOrderNumbers != null && orderNumbers.SecondaryOrderNumbers.Any())
        {
            // Secondary entries with empty or whitespace order numbers are dropped; duplicates are
            // not merged.
            result.AddRange(orderNumbers.SecondaryOrderNumbers.Where(x => !string.IsNullOrWhiteSpace(x.OrderNumber)).Select(x => new ArticleWithQuantity(x.OrderNumber, ArticleType.AdditionalProduct, x.Quantity, x.Manufacturer)));
        }

        return result;
    }

    /// <summary>
    /// Create a set of articlestores from the config results
    /// </summary>
    /// <param name="config">The configurution</param>
    /// <param name="primaryContainerType">Mostly the container id is always used here</param>
    /// <param name="primaryContainerSubType">higher qualification on what content ist stored, eg actuators/sensors etc. Must parse via serializableEnumBase</param>
    /// <returns></returns>
    public static IList<ArticleStore> CreateArticleConfig(IConfiguration config, string primaryContainerType, bool savePrimary, Enum? primaryContainerSubType = null)
    {
        List<ArticleStore> articleConfiguration = [];

        ArticleStore primaryStore = new(primaryContainerType);
        primaryStore.Properties.SubType = new SerializableEnumBase(primaryContainerSubType);
        // savePrimary false still adds the primary store, just without its primary article.
        if (savePrimary)
        {
            if (config?.OrderNumbers != null)
            {
                primaryStore.Articles.Add(new ArticleWithProperties(config.OrderNumbers.PrimaryOrderNumber, ArticleType.PrimaryProduct));
            }
        }

        articleConfiguration.Add(primaryStore);

        // A null config, order number set or secondary list yields no secondary articles rather
        // than an exception.
        IEnumerable<IOrderNumberWithQuantity> secondaryOrderNumbers = config?.OrderNumbers?.SecondaryOrderNumbers ?? Enumerable.Empty<IOrderNumberWithQuantity>();
        foreach (var orderNumber in secondaryOrderNumbers)
        {
            // Secondary articles without a separate container type go into the primary store.
            ArticleStore store = primaryStore;
            if (IsSeparateContainerNeeded(config, orderNumber.OrderNumber, out ConfigItemType secondaryItemType))
            {
                int containerCount = GetSeparateContainerPerArticleCount(secondaryItemType, orderNumber.Quantity);
                for (int i = 0; i < containerCount; i++)
                {
                    // Each separate container is a new store of type "AdditionalConfiguration"
                    // named after the item type.
                    ArticleStore newStore = new("AdditionalConfiguration");
                    newStore.Properties.SubType = new SerializableEnumBase(secondaryItemType);
                    newStore.Properties.Name = secondaryItemType.ToString();
                    articleConfiguration.Add(newStore);
                    store = newStore;

                    var articlesInStore = GetArticleQuantityRequired(containerCount, orderNumber.Quantity);
                    AddArticlesToStore(store, orderNumber.OrderNumber, orderNumber.Manufacturer, articlesInStore);
                }
            }
            else
            {
                AddArticlesToStore(store, orderNumber.OrderNumber, orderNumber.Manufacturer, orderNumber.Quantity);
            }
        }

        IEnumerable<ArticleStore> integratedStores = CreateIntegratedStores(config);
        articleConfiguration.AddRange(integratedStores);

        return articleConfiguration;
    }

    /// <summary>
    /// Create a set of articlestores from the config results
    /// </summary>
    /// <param name="config">The configurution</param>
    /// <param name="primaryContainerType">Mostly the container id is always used here</param>
    /// <param name="primaryContainerSubType">higher qualification on what content ist stored, eg actuators/sensors etc. Must parse via serializableEnumBase</param>
    /// <returns></returns>
    public static IList<ArticleStore> CreateArticleConfig(IConfiguration config, string primaryContainerType, Enum? primaryContainerSubType = null)
    {
        return CreateArticleConfig(config, primaryContainerType, true, primaryContainerSubType);
    }

    private static IEnumerable<ArticleStore> CreateIntegratedStores(IConfiguration config)
    {
        IEnumerable<IOrderNumberWithQuantity> secondaryOrderNumbers = config?.OrderNumbers?.SecondaryOrderNumbers ?? Enumerable.Empty<IOrderNumberWithQuantity>();
        // Consequence entries whose key matches a secondary order number are skipped here, since
        // those are already handled as secondary articles.
        KeyValuePair<string, IDictionary<string, object>>[]? integratedConsequences = config?.ConfigConsequence?.SecondaryConsequenceDictionary?
            .Where(x => !secondaryOrderNumbers.Any(o => o.OrderNumber == x.Key))
            .ToArray();

        if (integratedConsequences == null)
        {
            yield break;
        }

        foreach (KeyValuePair<string, IDictionary<string, object>> consequence in integratedConsequences)
        {
            if (IsSeparateContainerNeeded(config, consequence.Key, out ConfigItemType integratedItemType))
            {
                consequence.Value.TryGetValue(ConfigurationConsequenceList.NumberOfEndpointDevice, out object? countValue);
                // A missing or non-int endpoint count falls back to one integrated store.
                int count = (countValue as int?) ?? 1;

                for (int i = 0; i < count; i++)
                {
                    yield return new ArticleStore("IntegratedConfiguration")
                    {
                        Properties = new IntegratedStoreProperties()
                        {
                            SubType = new SerializableEnumBase(integratedItemType),
                            Name = integratedItemType.ToString(),
                            OrderNumber = consequence.Key,
                        },
                    };
                }
            }
        }
    }

    private static bool IsSeparateContainerNeeded(IConfiguration? configuration, string orderNumber, out ConfigItemType secondaryItemType)
    {
        bool separateContainerNeeded = false;
        // Reset to 0 so the out value is defined when no consequence entry exists.
        secondaryItemType = 0;
        if (configuration?.ConfigConsequence?.SecondaryConsequenceDictionary is { } dictionary && dictionary.TryGetValue(orderNumber, out IDictionary<string, object>? consequence) &&
            consequence.TryGetValue(ConfigurationConsequenceList.EndpointDevice, out object? itemType))
        {
            // The item type is converted to text and parsed; an unparsable value means no separate
            // container is needed.
            separateContainerNeeded = Enum.TryParse(Convert.ToString(itemType), out secondaryItemType);
        }

        return separateContainerNeeded;
    }

    private static void AddArticlesToStore(ArticleStore store, string orderNumber, string manufacturer, int quantity)
    {
        for (int i = 0; i < quantity; i++)
        {
            ArticleWithProperties article = new(orderNumber, ArticleType.AdditionalProduct);
            article.Properties.Manufacturer = manufacturer;
            store.Articles.Add(article);
        }
    }

    private static int GetSeparateContainerPerArticleCount(ConfigItemType secondaryItemType, int quantity)
    {
        // Only AIM and VSM10 item types get one container per unit; every other separate item type
        // shares a single container. Example: AIM with quantity 3 gives 3 containers, any other
        // type with quantity 3 gives 1.
        return (secondaryItemType.IsAim() || secondaryItemType.IsVSM10()) ? quantity : 1;
    }

    /// <summary>
    /// Paired with GetSeparateContainerPerArticleCount: when one container holds everything it
    /// receives the full quantity, otherwise each container receives one article. Example: 1
    /// container and quantity 4 gives 4 articles; 4 containers give 1 each. If quantity is 1 both
    /// cases yield 1.
    /// </summary>
    private static int GetArticleQuantityRequired(int separateContainerPerArticleCount, int quantity)
    {
        return separateContainerPerArticleCount == 1 ? quantity : 1;
    }
}
