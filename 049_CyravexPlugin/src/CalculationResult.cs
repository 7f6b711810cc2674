using System;

namespace Cyravex.Plugin;

/// <summary>
/// Base for check results shown to the user. Names, descriptions and suggestions are text ids that
/// are formatted with the matching parameter arrays.
/// </summary>
[PublicAPI]
public abstract class CalculationResult
{
    /// <summary>
    /// Gets a value indicating whether this result can be hidden.
    /// </summary>
    public virtual bool CanBeHidden => false;

    /// <summary>
    /// Gets a value indicating whether this result can be deleted, the result will not get deleted by calling this property.
    /// </summary>
    public virtual bool CanBeDeleted => false;

    /// <summary>
    /// Gets the description's text Id.
    /// </summary>
    public abstract string DescriptionTextId { get; }

    /// <summary>
    /// Gets the description's parameters.
    /// </summary>
    public virtual object[] DescriptionFormatStringParameters { get; }

    /// <summary>
    /// Gets the name's parameters.
    /// </summary>
    public virtual object[] NameFormatStringParameters { get; }

    /// <summary>
    /// Gets the result's name's text Id.
    /// </summary>
    public abstract string NameTextId { get; }

    /// <summary>
    /// Gets the results navigation callback, the callback will be executed after the user clicked on a navigate-button next to the result.
    /// </summary>
    public virtual Action<INavigationService> NavigationCallback { get; set; }

    /// <summary>
    /// Gets the suggestion's text Id
    /// </summary>
    public virtual string SuggestionTextId { get; }

    /// <summary>
    /// Gets the suggestion's parameters.
    /// </summary>
    public virtual object[] SuggestionFormatStringParameters { get; }

    /// <summary>
    /// Gets the resulttype, used for coloring the result.
    /// </summary>
    public abstract CalculationResultType ResultType { get; }

    /// <summary>
    /// The default does nothing. Override it together with CanBeDeleted when the result can be
    /// removed.
    /// </summary>
    public virtual void Delete()
    {
    }
}
