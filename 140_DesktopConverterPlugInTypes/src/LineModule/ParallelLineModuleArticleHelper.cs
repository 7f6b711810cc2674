using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.SerializationHelper;

using Cyravex.Plugin;

using Siemens.Sizer.ConfigurationEngineInterface;

using Desktop.Common.PlugIn.Types;

using System.Collections.Generic;
using System;

namespace Desktop.Converter.PlugIn.Types.LineModule;

#nullable enable

/// <summary>
/// Provides methods for handling multiple primary container usecase on Parallel Line module.
/// </summary>
public static class ParallelLineModuleArticleHelper
{
    /// <summary>
    /// Creates an additional container containing the same articles as the original container on line module.
    /// </summary>
    /// <param name="store">ArticleStore from which additional container will be created.</param>
    /// <param name="containerType">Type of article container, which is to be added.</param>
    /// <returns>Additional container store.</returns>
    public static ArticleStore CreateAdditionalContainer(ArticleStore store, string containerType)
    {
        var additionalStore = new ArticleStore(containerType);

        // The subtype is shared with the source, so endpoint creation reads the same line module
        // type from the copy.
        additionalStore.Properties.SubType = store.Properties.SubType;

        ArticleWithProperties? article = null;

        // An additional primary container copies the main article; any other container type copies
        // the VSM10 article.
        if (containerType == "AdditionalPrimaryContainer")
        {
            article = store.Articles.FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct);
        }
        else
        {
            article = store.Articles.FirstOrDefault(x => x.Type == ArticleType.AdditionalProduct);
        }

        // When the source has no matching article, the new container is returned empty.
        if (article is not null)
        {
            additionalStore.Articles.Add(article);
        }

        return additionalStore;
    }

    /// <summary>
    /// Creates the specified amount of additional primary containers (of type 'Additional Primary Container').
    /// </summary>
    /// <param name="config">The configuration of the LM.</param>
    /// <param name="newAdditionalPrimaryContainersCount">The specified amount based on the number of additional LM series.</param>
    /// <param name="primaryContainerSubType">Enum subtype belonging to main primary container (of type "Line Module")</param>
    /// <returns>The newly created additional primary containers.</returns>
    public static IEnumerable<ArticleStore> CreateAdditionalPrimaryContainers(IConfiguration config, int newAdditionalPrimaryContainersCount, Enum? primaryContainerSubType = null)
    {
        var additionalPrimaryContainerStores = new List<ArticleStore>();

        // A count of zero or less gives an empty list.
        for (var i = 0; i < newAdditionalPrimaryContainersCount; i++)
        {
            var store = new ArticleStore("AdditionalPrimaryContainer");
            // A null subtype is still wrapped, so the property is never left unset.
            store.Properties.SubType = new SerializableEnumBase(primaryContainerSubType);

            // Without order numbers, the containers are created with no article.
            if (config?.OrderNumbers != null)
            {
                store.Articles.Add(new ArticleWithProperties(config.OrderNumbers.PrimaryOrderNumber, ArticleType.PrimaryProduct));
            }

            additionalPrimaryContainerStores.Add(store);
        }

        return additionalPrimaryContainerStores;
    }

    /// <summary>
    /// Determines wheter the specified container type is a primary container type.
    /// </summary>
    /// <param name="containerType">The container type specified to be checked.</param>
    /// <returns><see langword="true"/> if the container type is primary, otherwise <see langword="false"/>.</returns>
    public static bool IsPrimaryContainer(this string containerType) => containerType == "LineModule" || containerType == "AdditionalPrimaryContainer";

    /// <summary>
    /// Gets all primary containers of the line module.
    /// The first one is always the main primary container (of type 'Line Module').
    /// </summary>
    /// <param name="lineModule">The line module on which to query the containers.</param>
    /// <returns>List containing all available primary containers of the line module.</returns>
    public static IReadOnlyList<IReadOnlyArticleContainer> GetPrimaryContainers(this IReadOnlyDevice? lineModule)
    {
        if (lineModule is null)
        {
            return [];
        }

        // Main container first: a descending sort on the bool puts true first, and LINQ's stable
        // sort keeps the order of the additional containers.
        return lineModule.GetContainers()
            .Where(c => IsPrimaryContainer(c.ContainerType))
            .OrderByDescending(c => c.ContainerType == "LineModule")
            .ToArray();
    }

    /// <summary>
    /// Gets all primary containers of the line module.
    /// The first one is always the main primary container (of type 'Line Module').
    /// </summary>
    /// <param name="lineModule">The line module on which to query the containers.</param>
    /// <returns>List containing all available primary containers of the line module.</returns>
    public static IReadOnlyList<IArticleContainer> GetPrimaryContainers(this IDevice? lineModule)
    {
        if (lineModule is null)
        {
            return [];
        }

        return lineModule.GetContainers()
            .Where(c => IsPrimaryContainer(c.ContainerType))
            .OrderByDescending(c => c.ContainerType == "LineModule")
            .ToArray();
    }

    /// <summary>
    /// Gets all primary containers' store.
    /// </summary>
    /// <returns>List containing article store of all primary containers.</returns>
    public static IReadOnlyList<ArticleStore> GetPrimaryStores(this IEnumerable<ArticleStore>? stores)
    {
        if (stores is null)
        {
            return [];
        }

        return stores.Where(s => IsPrimaryContainer(s.ContainerType))
                    .OrderByDescending(s => s.ContainerType == "LineModule")
                    .ToArray();
    }

    /// <summary>
    /// Removes all articles apart from the excluded ones.
    /// </summary>
    /// <param name="writableDevice">WriteAble Device.</param>
    /// <param name="orderNumbersToExclude">Order numbers to exclude.</param>
    public static void RemoveObsoleteArticles(IDevice writableDevice, IEnumerable<string> orderNumbersToExclude)
    {
        if (writableDevice is null)
        {
            return;
        }

        IArticleContainer? lmArticleContainer = writableDevice.GetContainers().FirstOrDefault(c => c.ContainerType == "LineModule");
        if (lmArticleContainer == null)
        {
            return;
        }

        // Only entries whose Type property is "Article" are removed; other entries stay in the
        // container.
        var articles = lmArticleContainer.GetArticles()
            .Where(m => m.GetProperty("Type") == "Article")
            .ToArray();

        // Hyphens are stripped before the comparison, so the excluded numbers must be given
        // without hyphens for a match.
        var articleMlfbsToRemove = articles
            .Select(x => ArticleWithQuantity.RemoveHyphens(x.Mlfb))
            .Where(x => !orderNumbersToExclude.Contains(x))
            .ToHashSet();

        // Each remaining article is matched again without hyphens, so every copy of the same
        // number is removed together.
        var toBeRemoved = articles.Where(a => articleMlfbsToRemove.Contains(ArticleWithQuantity.RemoveHyphens(a.Mlfb))).ToArray();

        lmArticleContainer.Remove(toBeRemoved);
    }

    /// <summary>
    /// Updates LineModule inverter container with the given article data.
    /// </summary>
    /// <param name="writableDevice">Goigg to be changed device.</param>
    /// <param name="articles">Articles.</param>
    /// <param name="orderNumbersToExclude">Order numbers to exclude.</param>
    public static void RenewArticles(IDevice writableDevice, IEnumerable<ArticleWithQuantity> articles, IEnumerable<string> orderNumbersToExclude)
    {
        // This comparison is exact; hyphens are not stripped here, unlike in
        // RemoveObsoleteArticles.
        var articlesWithoutExcludedOnes = articles.Where(x => !orderNumbersToExclude.Contains(x.OrderNumber));

        // Writes only when the stored articles differ, which avoids needless container rewrites.
        if (ArticleSerializationHelper.CheckIfUpdateNeeded4Articles(writableDevice, articlesWithoutExcludedOnes))
        {
            ArticleSerializationHelper.StoreArticlesInArticleContainer(
                writableDevice,
                "LineModule",
                articlesWithoutExcludedOnes);
        }
    }

    /// <summary>
    /// Searches the additional article containers on the given article with quantity for
    /// the given orderNumber.
    /// </summary>
    /// <param name="articles">ArticleWithQuantity.</param>
    /// <param name="orderNumber">LM's MLFB. It's quantity is targeted.</param>
    /// <returns>Quantity behind the provided article. If article is not found, 0.</returns>
    public static int GetAdditionalContainerCount(IEnumerable<ArticleWithQuantity>? articles, string orderNumber)
    {
        if (articles is null)
        {
            return 0;
        }

        var count = 0;

        foreach (var article in articles)
        {
            // Only the first match counts; quantities of later duplicates are not added.
            if (article.OrderNumber == orderNumber)
            {
                count = article.Quantity;
                break;
            }
        }

        return count;
    }

    /// <summary>
    /// Searches the integrated article containers for the given orderNumber.
    /// </summary>
    /// <param name="orderNumber">Line module's MLFB. It's quantity is targeted.</param>
    /// <param name="configConsequence">IConfigurationConsequence.</param>
    /// <param name="configItemType">Logic, OCT10, CX32 etc.</param>
    /// <returns>The integrated endpoint count behind the provided article.</returns>
    public static int GetIntegratedContainerCount(string orderNumber, IConfigurationConsequence configConsequence, ConfigItemType configItemType)
    {
        if (configConsequence == null)
        {
            return 0;
        }

        if (!string.IsNullOrEmpty(orderNumber) && configConsequence.SecondaryConsequenceDictionary.TryGetValue(orderNumber, out var dict))
        {
            if (dict.TryGetValue(ConfigurationConsequenceList.EndpointDevice, out var endpointDevice) &&
                 dict.TryGetValue(ConfigurationConsequenceList.NumberOfEndpointDevice, out var numberOfEndpoints))
            {
                // The endpoint device is stored as a string and must parse to the requested item
                // type; otherwise the count is 0.
                if (Enum.TryParse(endpointDevice as string, out ConfigItemType controllerType) &&
                    controllerType == configItemType)
                {
                    // A non-int count value gives 0.
                    return (numberOfEndpoints as int?).GetValueOrDefault();
                }
            }
        }

        return 0;
    }
}
