/*
 * Keeps the article configuration of a line module device. It holds one "LineModule" store plus
 * additional primary, integrated and additional configuration containers. The overrides extend the
 * base store, restore and delete steps so that "IntegratedConfiguration" containers carry an extra
 * "OrderNumber" held in IntegratedStoreProperties. The query methods pick a store from Config,
 * either by container type or by its ConfigItemType subtype, and return an order number from it.
 * The Update…Count methods bring the number of matching containers on a writable device to a
 * target, removing containers from the front of the current list or adding containers built from a
 * template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn;
using Shared.Common.PlugIn.Article;
using ArticleConfig = Desktop.Common.PlugIn.Types.Article.ArticleConfig;


namespace Desktop.Converter.PlugIn.Types.LineModule;

internal sealed class LineModuleConfig : ArticleConfig
{
    /// <summary>
    /// The container type strings given here are the same literals that the methods below compare
    /// ContainerType against.
    /// </summary>
    public LineModuleConfig() : base("LineModule",
        ["AdditionalPrimaryContainer", "IntegratedConfiguration", "AdditionalConfiguration"])
    {
    }

    /// <summary>
    /// Returns null when Config holds no "LineModule" store; if there are several, the first one
    /// wins.
    /// </summary>
    public ArticleStore? GetPrimaryStore()
    {
        return Config.FirstOrDefault(x => x.ContainerType == "LineModule");
    }

    protected override ArticleStoreProperties CreateArticleStoreProperties(string containerType)
    {
        // Only "IntegratedConfiguration" containers get IntegratedStoreProperties, so the
        // OrderNumber handling below applies to them alone.
        if (containerType == "IntegratedConfiguration")
        {
            return new IntegratedStoreProperties();
        }

        return base.CreateArticleStoreProperties(containerType);
    }

    protected override IEnumerable<string> GetArticleStorePropertyNames(string containerType)
    {
        foreach (string propertyName in base.GetArticleStorePropertyNames(containerType))
        {
            yield return propertyName;
        }

        // "OrderNumber" is added after the base names only for integrated containers, matching the
        // extra property that the store and restore overrides handle.
        if (containerType == "IntegratedConfiguration")
        {
            yield return "OrderNumber";
        }
    }

    protected override void StoreArticleContainerProperties(IArticleContainer container, ArticleStoreProperties store)
    {
        base.StoreArticleContainerProperties(container, store);
        if (store is IntegratedStoreProperties integratedStore)
        {
            // A null or empty order number deletes the key instead of writing an empty value, so a
            // value stored earlier does not stay on the container.
            if (!string.IsNullOrEmpty(integratedStore.OrderNumber))
            {
                container.StoreString("OrderNumber", integratedStore.OrderNumber);
            }
            else
            {
                container.DeleteString("OrderNumber");
            }
        }
    }

    protected override void RestoreArticleContainerProperties(IReadOnlyArticleContainer container,
        ArticleStoreProperties store)
    {
        // The base restore runs first, then OrderNumber is filled from the container; this mirrors
        // the order used when storing.
        base.RestoreArticleContainerProperties(container, store);
        if (store is IntegratedStoreProperties integratedStore)
        {
            integratedStore.OrderNumber = container.RestoreString("OrderNumber");
        }
    }

    protected override void DeleteArticleContainerProperties(IArticleContainer container)
    {
        base.DeleteArticleContainerProperties(container);
        // The check uses the container type because no properties object is passed in here; the
        // key is the same one written when storing.
        if (container.ContainerType == "IntegratedConfiguration")
        {
            container.DeleteString("OrderNumber");
        }
    }

    public string? GetPrimaryOrderNumber()
    {
        var store = GetPrimaryStore();
        // Null when there is no "LineModule" store or when it has no PrimaryProduct article.
        return store?.Articles.FirstOrDefault(x => x.Type == ArticleType.PrimaryProduct)?.OrderNumber;
    }

    public string? GetAimOrderNumber()
    {
        // Uses the first store whose SubType converts to an AIM ConfigItemType; stores whose
        // SubType does not convert are skipped. Returns its first article's order number, or null.
        var store = Config.FirstOrDefault(x => x.Properties.SubType.As<ConfigItemType>()?.IsAim() == true);
        return store?.Articles.FirstOrDefault()?.OrderNumber;
    }

    public string? GetVsmOrderNumber()
    {
        var store = Config.FirstOrDefault(x => x.Properties.SubType.As<ConfigItemType>()?.IsVSM10() == true);

        // An integrated VSM store returns its own OrderNumber, even if that is null, and its
        // articles are not consulted; any other VSM store falls back to its first article.
        if (store?.Properties is IntegratedStoreProperties presetLm)
        {
            return presetLm.OrderNumber;
        }

        return store?.Articles.FirstOrDefault()?.OrderNumber;
    }

    public void UpdateAdditionalPrimaryContainersCount(IDevice? writableDevice, int newAdditionalContainersCount)
    {
        // A null device leaves everything unchanged. The two comparisons below are exclusive, so
        // an equal count does nothing.
        if (writableDevice == null)
        {
            return;
        }

        var currentContainers = writableDevice.GetContainers()
            .Where(x => x.ContainerType == "AdditionalPrimaryContainer").ToArray();

        if (newAdditionalContainersCount < currentContainers.Length)
        {
            RemoveAdditionalContainers(writableDevice, currentContainers, newAdditionalContainersCount);
        }

        if (newAdditionalContainersCount > currentContainers.Length)
        {
            AddAdditionalPrimaryContainers(writableDevice, currentContainers.Length, newAdditionalContainersCount);
        }
    }

    public void UpdateAimAdditionalConfigurationContainerCount(IDevice? writableDevice,
        int newAdditionalContainerCount)
    {
        UpdateAdditionalConfigurationContainerCount(writableDevice, newAdditionalContainerCount, configItemType => configItemType.IsAim());
    }

    public void UpdateVsmAdditionalConfigurationContainerCount(IDevice? writableDevice, int newAdditionalContainersCount)
    {
        UpdateAdditionalConfigurationContainerCount(writableDevice, newAdditionalContainersCount, configItemType => configItemType.IsVSM10());
    }

    /// <summary>
    /// Unlike the additional containers, new integrated containers are not built from Config; they
    /// are copied property by property from the first matching container already on the device.
    /// </summary>
    public void UpdateVsmIntegratedConfigurationContainerCount(IDevice? writableDevice, int newContainerCount)
    {
        if (writableDevice == null)
        {
            return;
        }

        var currentContainers = writableDevice.GetContainers()
            .Where(x => x.ContainerType == "IntegratedConfiguration" &&
                        Enum.TryParse(x.GetProperty("SubType"), out ConfigItemType configItemType) &&
                        configItemType.IsVSM10()).ToArray();

        if (newContainerCount < currentContainers.Length)
        {
            // This is a count, not an index: with 5 containers and a target of 2 it is 3, and the
            // slice removes the first three, keeping the last two.
            int removeFromIndex = currentContainers.Length - newContainerCount;
            var containersToRemove = currentContainers[..removeFromIndex];
            writableDevice.Remove(containersToRemove);
        }

        if (newContainerCount > currentContainers.Length)
        {
            var templateContainer = currentContainers.FirstOrDefault();
            // With no existing VSM integrated container there is nothing to copy from, so nothing
            // is added.
            if (templateContainer == null)
            {
                return;
            }

            int containersToAdd = newContainerCount - currentContainers.Length;
            for (int i = 0; i < containersToAdd; i++)
            {
                var newContainer = writableDevice.CreateContainer("IntegratedConfiguration");
                // Each new container receives every property that the template reports.
                foreach (var property in templateContainer.GetAllProperties())
                {
                    newContainer.SetProperty(property.Key, property.Value);
                }
            }
        }
    }

    /// <summary>
    /// Shared by the AIM and VSM variants; the predicate decides which ConfigItemType subtypes
    /// count, both when counting containers on the device and when choosing the template from
    /// Config.
    /// </summary>
    private void UpdateAdditionalConfigurationContainerCount(IDevice? writableDevice,
        int newAdditionalContainerCount,
        Func<ConfigItemType, bool> configItemTypePredicate)
    {
        if (writableDevice == null)
        {
            return;
        }

        // Containers whose "SubType" does not parse as a ConfigItemType are not counted and are
        // never removed here.
        var currentContainers = writableDevice.GetContainers()
            .Where(x => x.ContainerType == "AdditionalConfiguration" &&
                        Enum.TryParse(x.GetProperty("SubType"), out ConfigItemType configItemType) &&
                        configItemTypePredicate(configItemType)).ToArray();

        if (newAdditionalContainerCount < currentContainers.Length)
        {
            RemoveAdditionalContainers(writableDevice, currentContainers, newAdditionalContainerCount);
        }

        if (newAdditionalContainerCount > currentContainers.Length)
        {
            AddAdditionalConfigurationContainers(writableDevice, currentContainers.Length, newAdditionalContainerCount, configItemTypePredicate);
        }
    }

    private void RemoveAdditionalContainers(IDevice writableDevice, IArticleContainer[] currentContainers,
        int targetCount)
    {
        // Number of containers to drop, taken from the front: 4 current and a target of 1 gives 3,
        // leaving only the last container.
        int removeFromIndex = currentContainers.Length - targetCount;
        var containersToRemove = currentContainers.Take(removeFromIndex).ToArray();
        writableDevice.Remove(containersToRemove);
    }

    private void AddAdditionalPrimaryContainers(IDevice writableDevice, int currentCount, int targetCount)
    {
        // First throws InvalidOperationException when Config has no "LineModule" store, so the
        // primary store must exist before containers are added.
        var template = Config.First(x => x.ContainerType == "LineModule");
        var additionalContainer =
            ParallelLineModuleArticleHelper.CreateAdditionalContainer(template, "AdditionalPrimaryContainer");
        int containersToAdd = targetCount - currentCount;
        // One container object is built, and the same instance is handed to StoreArticleContainer
        // on every pass of the loop.
        for (int i = 0; i < containersToAdd; i++)
        {
            StoreArticleContainer(writableDevice, additionalContainer);
        }
    }

    private void AddAdditionalConfigurationContainers(IDevice writableDevice,
        int currentCount,
        int targetCount,
        Func<ConfigItemType, bool> configItemTypePredicate)
    {
        // A store whose SubType does not convert is tested as the enum's default value. First
        // throws when no store satisfies the predicate.
        var template =
            Config.First(x => configItemTypePredicate(x.Properties.SubType.As<ConfigItemType>() ?? default));
        var additionalContainer =
            ParallelLineModuleArticleHelper.CreateAdditionalContainer(template, "AdditionalConfiguration");
        int containersToAdd = targetCount - currentCount;
        for (int i = 0; i < containersToAdd; i++)
        {
            StoreArticleContainer(writableDevice, additionalContainer);
        }
    }
}
