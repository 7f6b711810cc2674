using Cyravex.Plugin;
using Siemens.Dalrilin.CPD.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Siemens.Dalrilin.CPD;

/// <summary>
/// Class defines extensions methods for article and nodes.
/// </summary>
public static class ArticleExtensions
{
    /// <summary>
    /// The get article container.
    /// </summary>
    /// <param name="device">
    /// The device.
    /// </param>
    /// <param name="containerType">
    /// The container type.
    /// </param>
    /// <returns>
    /// The <see cref="IArticleContainer"/>.
    /// </returns>
    public static IArticleContainer GetArticleContainer(this IDevice device, string containerType)
    {
        // Returns null when no container has this type. If several match, the first one in
        // GetContainers order wins. The type comparison is ordinal and case-sensitive.
        ArgumentValidator.AssertNotNull(() => device);

        // Device overload. The three overloads below follow the same rule for read-only devices
        // and groups.
        return device.GetContainers().FirstOrDefault(container => container.ContainerType == containerType);
    }

    /// <summary>
    /// Get article container by the container type.
    /// </summary>
    /// <param name="device">
    /// The device from which the container is to be exctracted.
    /// </param>
    /// <param name="containerType">
    /// The container type.
    /// </param>
    /// <returns>
    /// The <see cref="IReadOnlyArticleContainer"/>.
    /// </returns>
    public static IReadOnlyArticleContainer GetArticleContainer(this IReadOnlyDevice device, string containerType)
    {
        ArgumentValidator.AssertNotNull(() => device);

        // Read-only device variant: same first-match-or-null rule on the device's containers.
        return device.GetContainers().FirstOrDefault(container => container.ContainerType == containerType);
    }

    /// <summary>
    /// The get article container.
    /// </summary>
    /// <param name="group">
    /// The group.
    /// </param>
    /// <param name="containerType">
    /// The container type.
    /// </param>
    /// <returns>
    /// The <see cref="IArticleContainer"/>.
    /// </returns>
    public static IArticleContainer GetArticleContainer(this IExtensibleGroup group, string containerType)
    {
        ArgumentValidator.AssertNotNull(() => group);

        // Group variant: same first-match-or-null rule on the group's containers.
        return group.GetContainers().FirstOrDefault(container => container.ContainerType == containerType);
    }

    /// <summary>
    /// The get article container.
    /// </summary>
    /// <param name="group">
    /// The group.
    /// </param>
    /// <param name="containerType">
    /// The container type.
    /// </param>
    /// <returns>
    /// The <see cref="IReadOnlyArticleContainer"/>.
    /// </returns>
    public static IReadOnlyArticleContainer GetArticleContainer(this IReadOnlyExtensibleGroup group,
        string containerType)
    {
        ArgumentValidator.AssertNotNull(() => group);

        // Read-only group variant: same first-match-or-null rule on the group's containers.
        return group.GetContainers().FirstOrDefault(container => container.ContainerType == containerType);
    }

    /// <summary>
    /// The remove article container.
    /// </summary>
    /// <param name="device">
    /// The device.
    /// </param>
    /// <param name="containerType">
    /// The container type.
    /// </param>
    public static void RemoveArticleContainer(this IDevice device, string containerType)
    {
        ArgumentValidator.AssertNotNull(() => device);
        // Removes every container of this type, not only the first. ToArray finishes the query
        // before Remove changes the container collection.
        device?.Remove(device.GetContainers().Where(container => container.ContainerType == containerType)
                      .ToArray());
    }

    /// <summary>
    /// The remove article container.
    /// </summary>
    /// <param name="group">
    /// The group.
    /// </param>
    /// <param name="containerType">
    /// The container type.
    /// </param>
    public static void RemoveArticleContainer(this IExtensibleGroup group, string containerType)
    {
        ArgumentValidator.AssertNotNull(() => group);
        // Same rule for groups: all containers with a matching type are removed in one call.
        group?.Remove(group.GetContainers().Where(container => container.ContainerType == containerType).ToArray());
    }

    /// <summary>
    /// The get slot.
    /// </summary>
    /// <returns>
    /// The <see cref="IReadOnlySlot"/>.
    /// </returns>
    public static IReadOnlySlot GetSlotOnDevice(this IReadOnlyArticle article, IReadOnlyDevice device)
    {
        ArgumentValidator.AssertNotNull(() => article);
        ArgumentValidator.AssertNotNull(() => device);

        // Only slots of rack articles plugged directly on the device are searched. Articles that
        // are not racks contribute no slots.
        var slots = device.GetArticles().OfType<IReadOnlyRack>().SelectMany(a => a.GetSlots());
        // Matches by Id, not by reference. Empty slots have no plugged article and are skipped.
        // Returns null when the article sits in no rack slot.
        return slots?.FirstOrDefault(s => s.GetPluggedArticle()?.Id == article.Id);
    }

    /// <summary>
    /// The is main article.
    /// </summary>
    /// <param name="article">
    /// The article.
    /// </param>
    /// <returns>
    /// The <see cref="bool"/>.
    /// </returns>
    public static bool IsMainArticle(this IReadOnlyArticle? article)
    {
        // The "True" property value is compared case-insensitively. 3VA breakers, fuses and
        // SIMOCODE current measure modules count as main articles even without the property. A
        // null article yields false, because every check here is false for null.
        return string.Equals(article?.GetProperty(Constants.ArticleMainModuleKey), "True", StringComparison.OrdinalIgnoreCase) ||
               article.Is3VACircuitBreaker() ||
               article.IsFuse() ||
               article.IsSimocodeCurrentMeasureModule();
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of a 3VA circuit breaker.
    /// </summary>
    /// <param name="article">The article instance</param>
    /// <returns>A <see cref="bool"/> indicating whether the given article as a 3VA.</returns>
    public static bool Is3VACircuitBreaker(this IReadOnlyArticle? article)
    {
        // A null article or a null order number yields false. Whether the match is anchored
        // depends on the pattern constant.
        return article?.Mlfb != null && Regex.IsMatch(article.Mlfb, Constants.CircuitBreaker3VARegex);
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of a 3RV circuit breaker.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article as a 3RV circuit breaker.</returns>
    public static bool Is3RVCircuitBreaker(this IReadOnlyArticle? article)
    {
        return article?.Mlfb != null && Regex.IsMatch(article.Mlfb, Constants.CircuitBreaker3RVRegex);
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of a 5SU or 5SV RCBO.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article as a 5SU or 5SV RCBO.</returns>
    public static bool Is5SU5SVRcbo(this IReadOnlyArticle? article)
    {
        return article?.Mlfb != null && Regex.IsMatch(article.Mlfb, Constants.CircuitBreaker5SU5SVMlfbRegex);
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of a 5SY mcb.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article as a 5SY mcb.</returns>
    public static bool Is5SYMiniatureCircuitBreaker(this IReadOnlyArticle? article)
    {
        // The constant is used as a regular expression, so its characters are read as regex
        // syntax, not as a literal prefix.
        return article?.Mlfb != null && Regex.IsMatch(article.Mlfb, Constants.CircuitBreaker5SYMlfbStart);
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of a 3RT contactor.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article as a 3RT contactor.</returns>
    public static bool Is3RTContactor(this IReadOnlyArticle? article)
    {
        return article?.Mlfb != null && Regex.IsMatch(article.Mlfb, Constants.Contactor3RTRegex);
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of a 3RK motor starter.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article as a 3RK motor starter.</returns>
    public static bool Is3RKMotorStarter(this IReadOnlyArticle? article)
    {
        return article?.Mlfb != null && Regex.IsMatch(article.Mlfb, Constants.MotorStarter3RKRegex);
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a 3RV, 3VA, 5SY, fuse or 3RK article.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article is a 3RV, 3VA, 5SY, fuse or 3RK article.</returns>
    public static bool IsStandardShortCircuitProtectionDevice(this IReadOnlyArticle? article)
    {
        // Any one family is enough. Every check is null-safe, so a null article yields false.
        return article.Is3RVCircuitBreaker() || article.Is3VACircuitBreaker() || article.Is5SYMiniatureCircuitBreaker() ||
               article.IsFuse() || article.Is3RKMotorStarter();
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is part of Sitop family.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating wether the article is part of Sitop family or not.</returns>
    public static bool IsSitop(this IReadOnlyArticle? article)
    {
        // Any of the three SITOP patterns is enough.
        return article?.Mlfb != null &&
               (CheckRegex(article.Mlfb, Constants.Sitop6EPRegex)
                || CheckRegex(article.Mlfb, Constants.Sitop6ES7Regex)
                || CheckRegex(article.Mlfb, Constants.Sitop6AGRegex));
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a 3RK base unit or not.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article is a 3RK base unit.</returns>
    public static bool Is3RKMotorStarterBaseUnit(this IReadOnlyArticle? article)
    {
        return article?.Mlfb != null &&
               Regex.IsMatch(article.Mlfb, Constants.MotorStarterBaseUnitAccessory3RKRegex);
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a fan article.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article is a fan article.</returns>
    public static bool IsMotorStarterFan(this IReadOnlyArticle? article)
    {
        return article?.Mlfb != null && Regex.IsMatch(article.Mlfb, Constants.MotorStarterFanAccesoryRegex);
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of a 3RW soft starter.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article as a 3RW soft starter.</returns>
    public static bool Is3RWSoftStarter(this IReadOnlyArticle? article)
    {
        return article?.Mlfb != null &&
               Regex.IsMatch(article.Mlfb, Constants.SoftStarter3RWRegex);
    }
    
    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of a 3RW soft starter accessory.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article as a 3RW soft starter accessory.</returns>
    public static bool Is3RWAccessory(this IReadOnlyArticle? article)
    {
        // Any of the 3RW, 3ZY or 3UF accessory patterns is enough.
        return article?.Mlfb != null &&
               (Regex.IsMatch(article.Mlfb, Constants.SoftStarterAccessory3RWRegex)
                || Regex.IsMatch(article.Mlfb, Constants.SoftStarterAccessory3ZYRegex)
                || Regex.IsMatch(article.Mlfb, Constants.SoftStarterAccessory3UFRegex));
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of a fuse.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article as a fuse.</returns>
    public static bool IsFuse(this IReadOnlyArticle? article)
    {
        // This is a plain case-insensitive prefix test, not a regex. For example, an order number
        // starting with "3na" counts as a fuse.
        return article?.Mlfb != null && article.Mlfb.StartsWith("3NA", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of a SIMOCODE pro current measure module.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article as a SIMOCODE PRO current measument module.</returns>
    public static bool IsSimocodeCurrentMeasureModule(this IReadOnlyArticle? article)
    {
        return article?.Mlfb != null &&
               Regex.IsMatch(article.Mlfb, Constants.SimocodeProCurrentMeasureRegex);
    }

    /// <summary>
    /// Checks whether a given <see cref="IReadOnlyArticle" /> is a variant of overload relay.
    /// </summary>
    /// <param name="article">The article instance.</param>
    /// <returns>A <see cref="bool" /> indicating whether the given article is an overload relay.</returns>
    public static bool IsOverloadRelay(this IReadOnlyArticle? article)
    {
        // Both relay prefixes are compared case-insensitively. SIMOCODE current measure modules
        // are also treated as overload relays.
        return article?.Mlfb != null && (article.Mlfb.StartsWith(Constants.ElectronicOverloadRelayMlfbStart, StringComparison.OrdinalIgnoreCase)
                                         || article.Mlfb.StartsWith(Constants.ThermalOverloadRelayMlfbStart, StringComparison.OrdinalIgnoreCase)
                                         || article.IsSimocodeCurrentMeasureModule());
    }

    /// <summary>
    /// Gives the same result as Regex.IsMatch.
    /// </summary>
    private static bool CheckRegex(string strToCheck, string regex)
    {
        if (Regex.IsMatch(strToCheck, regex))
        {
            return true;
        }

        return false;
    }
}
