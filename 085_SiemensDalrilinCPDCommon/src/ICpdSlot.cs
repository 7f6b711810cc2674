namespace Siemens.Dalrilin.CPD.Common;

using System.Collections.Generic;

/// <summary>
/// Interface information of a slot.
/// </summary>
public interface ICpdSlot
{
    /// <summary>
    /// Gets the name of the slot.
    /// </summary>
    string SlotName { get; }

    /// <summary>
    /// Gets the slot position.
    /// </summary>
    int PositionNumber { get; }

    /// <summary>
    /// Gets a value which indicates if the slot is empty.
    /// </summary>
    bool IsEmpty { get; }

    /// <summary>
    /// Gets the module mlfb.
    /// </summary>
    string ModuleMlfb { get; }

    /// <summary>
    /// Gets list of accessorie mlfbs.
    /// </summary>
    IReadOnlyList<string> AccessorieMlfbs { get; }           
}
