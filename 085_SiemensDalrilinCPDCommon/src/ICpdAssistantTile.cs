namespace Siemens.Dalrilin.CPD.Common;

using System;

using Siemens.Dalrilin.CPD.Common.Enums;

/// <summary>
/// This interface contains the definition of a tile for the CpdAssistant view.
/// </summary>
public interface ICpdAssistantTile
{
    /// <summary>
    /// Gets or sets the title of the tile.
    /// </summary>
    string Title { get; set; }

    /// <summary>
    /// Gets or sets the information string of the tile.
    /// </summary>
    string Information { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether or not the tile is enabled.
    /// </summary>
    bool IsEnabled { get; set; }

    /// <summary>
    /// Gets or sets an <see cref="Action"/> on what this tile does.
    /// </summary>
    Action OnClickCommandAction { get; set; }

    /// <summary>
    /// Gets or sets the status of this tile.
    /// </summary>
    Status Status { get; set; }

    /// <summary>
    /// Gets or sets the icon indicating the tile status.
    /// </summary>
    IconType StatusIcon { get; set; }
}
