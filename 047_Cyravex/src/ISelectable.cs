using System;

namespace Cyravex;

/// <summary>
/// Defines an object that can be selected.
/// </summary>
public interface ISelectable
{
    /// <summary>
    /// Occurs when [selected].
    /// </summary>
    event Action<ISelectable> Selected;
    /// <summary>
    /// Gets or sets a value indicating whether this instance is selected.
    /// </summary>
    bool IsSelected { get; set; }
}
