namespace Siemens.Dalrilin.CPD.Common;

using System.Collections.Generic;

/// <summary>
/// Interface information of a rack.
/// </summary>
public interface ICpdRack
{
    /// <summary>
    /// Gets the rack number.
    /// </summary>
    int RackNumber { get; }

    /// <summary>
    /// Gets the rack mlfb.
    /// </summary>
    string RackMlfb { get; }

    /// <summary>
    /// Gets list of slots.
    /// </summary>
    IReadOnlyList<ICpdSlot> Slots { get; }
}
