using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General;

/// <summary>
///     An object with a mlfb and an id according to the article base.
/// </summary>
public interface IIdentifiable
{
    /// <summary>
    ///     The MLFB of the corresponding article.
    /// </summary>
    string Mlfb { get; }

    /// <summary>
    ///     The ID of the corresponding article.
    /// </summary>
    string Id { get; }

    /// <summary>
    ///     Returns whether the underlying article is a member of the article group.
    /// </summary>
    /// <param name="articleGroup">The article group to check.</param>
    /// <returns>True if the underlying article is a member of <paramref name="articleGroup" />, false otherwise.</returns>
    bool IsMemberOfArticleGroup(string articleGroup);

    /// <summary>
    ///     Returns the article property with key <paramref name="id" />.
    /// </summary>
    /// <param name="id">The article property ID.</param>
    /// <returns>The article property value.</returns>
    string GetArticlePropertyValue(string id);

    /// <summary>
    ///     Returns the article property with value and unit.
    /// </summary>
    /// <param name="id">The article property ID.</param>
    /// <returns>The article property value.</returns>
    ValueWithUnit GetArticlePropertyValueWithUnit(string id);

    /// <summary>
    /// Untyped counterpart to the string and ValueWithUnit getters, so callers must cast the
    /// result.
    /// </summary>
    object GetProperty(string id);

    void SetProperty(string id, object value);

    /// <summary>
    /// Takes a property key. How a stored value maps to true is decided by the implementation.
    /// </summary>
    bool IsPropertyTrue(string propertyKey);
}
