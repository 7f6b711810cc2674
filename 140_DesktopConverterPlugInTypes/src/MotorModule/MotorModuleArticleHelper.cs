/*
 * Helpers for motor-module article data. They tell whether a device holds articles in its
 * MotorModule container, read which motor module subtype a stored article configuration names, and
 * build a new two-store configuration from an order number. The subtype can be read either from a
 * device, by restoring an ArticleConfig for the MotorModule container first, or from a config that
 * has already been restored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.PlugIn.Types.Article;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.PlugIn.Article;
using Shared.Common.PlugIn.SerializationHelper;

namespace Desktop.Converter.PlugIn.Types.MotorModule;

public static class MotorModuleArticleHelper
{
    /// <summary>
    /// Returns true only when a MotorModule container exists and holds at least one article. A
    /// device without that container counts as not master rather than causing an exception.
    /// </summary>
    public static bool IsMaster(IReadOnlyDevice motorModule)
    {
        ArgumentNullException.ThrowIfNull(motorModule);

        var portModule = motorModule.GetContainers().FirstOrDefault(x => x.ContainerType == "MotorModule");
        if (portModule is null)
        {
            return false;
        }

        return portModule.GetArticles().Any();
    }

    public static MotorModuleType GetMotorModuleType(IReadOnlyDevice motorModule)
    {
        ArgumentNullException.ThrowIfNull(motorModule);

        var articleConfig = new ArticleConfig("MotorModule");

        articleConfig.Restore(motorModule);
        return GetMotorModuleType(articleConfig);
    }

    public static MotorModuleType GetMotorModuleType(ArticleConfig articleConfig)
    {
        ArgumentNullException.ThrowIfNull(articleConfig);

        var motorModuleSubtype = articleConfig.Config
            .FirstOrDefault(c => c.ContainerType == "MotorModule")
            ?.Properties.SubType?.As<MotorModuleType>();

        // If there is no MotorModule store, or it has no SubType, the null-conditional chain
        // yields null and the enum's default value (zero) is returned.
        return motorModuleSubtype ?? default;
    }

    /// <summary>
    /// The result always has two stores in this order. The first is MotorModule, with the subtype
    /// and one PrimaryProduct article for orderNumber. The second is AdditionalConfiguration.
    /// additionalArticleStore must not be null, because its Articles are enumerated.
    /// </summary>
    public static IList<ArticleStore> CreateSeparatedArticleConfig(string orderNumber, MotorModuleType motorModuleType,
        ArticleStore additionalArticleStore)
    {
        var result = new List<ArticleStore>();
        var motorModuleStore = new ArticleStore("MotorModule");
        motorModuleStore.Properties.SubType = new SerializableEnumBase(motorModuleType);
        result.Add(motorModuleStore);

        var masterArticle = new ArticleWithProperties(orderNumber, ArticleType.PrimaryProduct);
        motorModuleStore.Articles.Add(masterArticle);

        var additionalConfigStore = new ArticleStore("AdditionalConfiguration");

        // Each additional article is copied as AdditionalProduct with only its order number and
        // manufacturer; other properties are dropped, and an empty source store yields an empty
        // second store.
        foreach (var additionalArticle in additionalArticleStore.Articles)
        {
            var newAdditionalArticle = new ArticleWithProperties(additionalArticle.OrderNumber, ArticleType.AdditionalProduct);
            newAdditionalArticle.Properties.Manufacturer = additionalArticle.Properties.Manufacturer;
            additionalConfigStore.Articles.Add(newAdditionalArticle);
        }

        result.Add(additionalConfigStore);

        return result;
    }
}
